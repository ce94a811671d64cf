DROP PROCEDURE IF EXISTS Sp_App_SearchCustomerWithUpc;
DELIMITER $$
CREATE PROCEDURE Sp_App_SearchCustomerWithUpc(IN searchText varchar(100), IN storeID varchar(20))
BEGIN
  -- the store's item with a scanned barcode
  SELECT psm.ProductID, psm.CategoryID, psm.BrandID, psm.Upc_Code, pm.Product_Name, psm.SalePrice, psm.RegularPrice, psm.Deposit_Amount, psm.Tax_Amount,
         psm.Discount, pm.Description_Small, pm.Description_Detail, psm.Is_once_on_Address + 0 AS Is_once_on_Address, psm.is_once_inday + 0 AS is_once_inday,
         psm.Is_once_inlife + 0 AS Is_once_inlife, pm.ImagePath, cm.ImagePath AS _catImage, psm.Size AS size, psm.Item_Qty
    FROM tbl_product_store_master psm JOIN tbl_product_master pm ON pm.ProductID = psm.ProductID
    LEFT JOIN tbl_category_master cm ON cm.CategoryID = psm.CategoryID
   WHERE psm.StoreID = storeID AND psm.Upc_Code = searchText AND psm.Status = 1 AND psm.Is_VirtualItem = 0;
END $$
DELIMITER ;
