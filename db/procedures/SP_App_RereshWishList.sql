DROP PROCEDURE IF EXISTS SP_App_RereshWishList;
DELIMITER $$
CREATE PROCEDURE SP_App_RereshWishList(IN _storeID varchar(20), IN _itemCode varchar(100), IN _isVirtual varchar(5))
BEGIN
  -- the current price and stock of an item on a wish list
  SELECT psm.ProductID, psm.CategoryID, psm.BrandID, psm.Upc_Code, psm.VirtualProductName, psm.SalePrice, psm.RegularPrice, psm.Deposit_Amount,
         psm.Tax_Amount, psm.Discount, pm.Product_Name, pm.Description_Small, pm.Description_Detail, pm.ImagePath, cm.ImagePath AS _catImage,
         psm.Size AS _psize, psm.Is_once_on_Address + 0 AS Is_once_on_Address, psm.is_once_inday + 0 AS is_once_inday,
         psm.Is_once_inlife + 0 AS Is_once_inlife, psm.Item_Qty, psm.Status
    FROM tbl_product_store_master psm LEFT JOIN tbl_product_master pm ON pm.ProductID = psm.ProductID
    LEFT JOIN tbl_category_master cm ON cm.CategoryID = psm.CategoryID
   WHERE psm.StoreID = _storeID AND psm.Upc_Code = _itemCode AND psm.Is_VirtualItem = IF(_isVirtual = '1', 1, 0)
   LIMIT 1;
END $$
DELIMITER ;
