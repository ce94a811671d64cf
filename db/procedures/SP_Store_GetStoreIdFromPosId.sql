DROP PROCEDURE IF EXISTS SP_Store_GetStoreIdFromPosId;
DELIMITER $$
CREATE PROCEDURE SP_Store_GetStoreIdFromPosId(
  IN posid varchar(50)
)
BEGIN
  -- the store a POS client (POSID) belongs to
  SELECT sm.StoreID
    FROM tbl_storemaster sm
   WHERE sm.POSID = posid AND IFNULL(posid, '') <> ''
   ORDER BY sm.StoreID
   LIMIT 1;
END $$
DELIMITER ;
