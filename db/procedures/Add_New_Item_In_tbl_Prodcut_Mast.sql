DROP PROCEDURE IF EXISTS Add_New_Item_In_tbl_Prodcut_Mast;
DELIMITER $$
CREATE PROCEDURE Add_New_Item_In_tbl_Prodcut_Mast(
  IN _catID varchar(50),
  IN _brandid varchar(50),
  IN _upc varchar(100),
  IN _prodcutName varchar(500),
  IN _isnewitem int,
  IN _storeID varchar(50),
  IN _itemPrice varchar(50)
)
BEGIN
  -- an item the catalogue lacks, waiting for the admin's approval (Status 1)
  INSERT INTO tbl_product_master_newitems (StoreID, categoryid, brandid, upc_code, Product_Name, saleprice, IsNewItem, Status)
  VALUES (CAST(IFNULL(NULLIF(_storeID, ''), '0') AS SIGNED), CAST(IFNULL(NULLIF(_catID, ''), '0') AS SIGNED),
          CAST(IFNULL(NULLIF(_brandid, ''), '0') AS SIGNED), _upc, _prodcutName,
          CAST(IFNULL(NULLIF(_itemPrice, ''), '0') AS DECIMAL(10,2)), IFNULL(_isnewitem, 1), 1);
END $$
DELIMITER ;
