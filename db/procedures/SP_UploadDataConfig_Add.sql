DROP PROCEDURE IF EXISTS SP_UploadDataConfig_Add;
DELIMITER $$
CREATE PROCEDURE SP_UploadDataConfig_Add(
  IN PosId varchar(50),
  IN StoreId varchar(20),
  IN CategoryId varchar(20),
  IN IsBuydown tinyint,
  IN _action int,
  IN Id varchar(20),
  IN AllaRelCatid varchar(20),
  IN AllaRelCategory varchar(200)
)
BEGIN
  -- 0 add a POS category to a store's upload list, 1 update it
  IF _action = 0 THEN
    INSERT INTO tbl_store_category_ids_for_data_upload (posid, storeid, CategoryID, isbuydown, allarelcatid, AllaRelCategory, IsDeleted)
    VALUES (PosId, StoreId, CategoryId, IFNULL(IsBuydown, 0), NULLIF(AllaRelCatid, ''), AllaRelCategory, 0);
  ELSE
    UPDATE tbl_store_category_ids_for_data_upload t
       SET t.posid = PosId, t.storeid = StoreId, t.CategoryID = CategoryId, t.isbuydown = IFNULL(IsBuydown, 0),
           t.allarelcatid = NULLIF(AllaRelCatid, ''), t.AllaRelCategory = AllaRelCategory
     WHERE t.id = Id AND t.storeid = StoreId;
  END IF;
END $$
DELIMITER ;
