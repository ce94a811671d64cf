DROP PROCEDURE IF EXISTS SP_TaxCodeSettingList;
DELIMITER $$
CREATE PROCEDURE SP_TaxCodeSettingList(IN ID bigint, IN _action int, IN _catID varchar(50), IN _storeid bigint)
BEGIN
  -- 1 the store's settings (ID = store), 2 the store's setting for one category
  IF _action = 1 THEN
    SELECT s.ID, s.CategoryID, s.StoreID, s.TaxCode, s.TaxCodeID, c.Category_Name, s.Percentage
      FROM tbl_taxcode_setting s LEFT JOIN tbl_category_master c ON c.CategoryID = s.CategoryID
     WHERE s.StoreID = ID ORDER BY s.ID;
  ELSEIF _action = 2 THEN
    SELECT s.ID FROM tbl_taxcode_setting s WHERE s.StoreID = _storeid AND s.CategoryID = _catID;
  END IF;
END $$
DELIMITER ;
