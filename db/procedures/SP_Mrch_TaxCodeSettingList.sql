DROP PROCEDURE IF EXISTS SP_Mrch_TaxCodeSettingList;
DELIMITER $$
CREATE PROCEDURE SP_Mrch_TaxCodeSettingList(IN ID varchar(50), IN _action int, IN _catID varchar(50), IN _storeid varchar(50))
BEGIN
  -- category -> tax code settings: 1 all of the store (ID carries the store), 2 the one of a category of the store
  SELECT ts.CategoryID, ts.StoreID, IFNULL(tm.TaxCode, ts.TaxCode) AS TaxCode, ts.TaxCodeID, c.Category_Name,
         IFNULL(tm.Percentage, ts.Percentage) AS Percentage, ts.ID
    FROM tbl_taxcode_setting ts
    LEFT JOIN tbl_taxcode_master tm ON tm.ID = ts.TaxCodeID
    LEFT JOIN tbl_category_master c ON c.CategoryID = ts.CategoryID
   WHERE ts.StoreID = CAST(IFNULL(NULLIF(ID, ''), '0') AS UNSIGNED)
     AND (_action = 1 OR ts.CategoryID = CAST(IFNULL(NULLIF(_catID, ''), '0') AS UNSIGNED))
   ORDER BY c.Category_Name, ts.ID;
END $$
DELIMITER ;
