DROP PROCEDURE IF EXISTS Add_New_Item_In_tbl_Prodcut_Mast;
DELIMITER $$
CREATE PROCEDURE Add_New_Item_In_tbl_Prodcut_Mast(
  IN _catID varchar(50),
  IN _brandid varchar(50),
  IN _upc varchar(100),
  IN _prodcutName varchar(500),
  IN _isnewitem int,
  IN _storeID varchar(50),
  IN _itemPrice varchar(50),
  IN _item_qty varchar(50),
  IN _categorName varchar(200),
  IN _brandname varchar(200),
  IN _size varchar(100)
)
BEGIN
  -- an item the catalogue lacks, with the store's stock and size, waiting for the admin's approval (Status 1)
  INSERT INTO tbl_product_master_newitems (StoreID, categoryid, brandid, upc_code, Product_Name, Size, saleprice, Item_Qty, IsNewItem, Status)
  VALUES (CAST(IFNULL(NULLIF(_storeID, ''), '0') AS SIGNED), CAST(IFNULL(NULLIF(_catID, ''), '0') AS SIGNED),
          CAST(IFNULL(NULLIF(_brandid, ''), '0') AS SIGNED), _upc, _prodcutName, NULLIF(_size, ''),
          CAST(IFNULL(NULLIF(_itemPrice, ''), '0') AS DECIMAL(10,2)), CAST(IFNULL(NULLIF(_item_qty, ''), '0') AS SIGNED), IFNULL(_isnewitem, 1), 1);
END $$
DELIMITER ;
