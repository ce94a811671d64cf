DROP PROCEDURE IF EXISTS SP_Store_Get_StoreProducts;
DELIMITER $$
CREATE PROCEDURE SP_Store_Get_StoreProducts(IN _action int, IN _storeID varchar(20), IN _CID decimal(20,0), IN _BID decimal(20,0), IN _UPC_Code varchar(100))
BEGIN
  -- the store's items: 1 of a category and brand (0 = any: the store panel opens its product page with 0, 0), 2 with a UPC, 3 of a category without a brand
  SELECT psm.Is_Top_Pic + 0 AS Is_Top_Pic, psm.ProductID, psm.CategoryID, psm.BrandID, cm.Category_Name, bm.BrandName, pm.Product_Name, psm.Upc_Code,
         pm.Description_Small, pm.Description_Detail, psm.Size, pm.ImagePath, psm.RegularPrice, psm.SalePrice, psm.Deposit_Amount, psm.Tax_Amount,
         psm.Item_Qty, psm.Discount, psm.ProductStoreID, psm.Status, psm.Is_VirtualItem + 0 AS Is_VirtualItem
    FROM tbl_product_store_master psm JOIN tbl_product_master pm ON pm.ProductID = psm.ProductID
    LEFT JOIN tbl_category_master cm ON cm.CategoryID = psm.CategoryID LEFT JOIN tbl_brand_masterr bm ON bm.BrandID = psm.BrandID
   WHERE psm.StoreID = _storeID
     AND ((_action = 1 AND (IFNULL(_CID, 0) = 0 OR psm.CategoryID = _CID) AND (IFNULL(_BID, 0) = 0 OR psm.BrandID = _BID))
       OR (_action = 2 AND psm.Upc_Code = _UPC_Code)
       OR (_action = 3 AND psm.CategoryID = _CID AND IFNULL(psm.BrandID, 0) = 0))
   ORDER BY pm.Product_Name;
END $$
DELIMITER ;
