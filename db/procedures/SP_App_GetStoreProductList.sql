DROP PROCEDURE IF EXISTS SP_App_GetStoreProductList;
DELIMITER $$
CREATE PROCEDURE SP_App_GetStoreProductList(IN _CategoryID varchar(20), IN _BrandID varchar(20), IN _StoreID varchar(20), IN _action varchar(5), IN _offset int)
BEGIN
  -- a page (21 items) of the store's items: 1 of a category and brand, 2 of a category without a brand
  SELECT cm.Category_Name AS category_name, bm.BrandName AS brandname, psm.ProductID, psm.ProductStoreID, psm.CategoryID, psm.BrandID, psm.Upc_Code,
         pm.Product_Name, psm.SalePrice, psm.RegularPrice, psm.Deposit_Amount, psm.Discount, pm.Description_Small, pm.Description_Detail, psm.PurQtyLimit,
         psm.Is_once_on_Address + 0 AS Is_once_on_Address, psm.is_once_inday + 0 AS is_once_inday, psm.Is_once_inlife + 0 AS Is_once_inlife,
         pm.ImagePath, cm.ImagePath AS _catImage, psm.Size AS _psize, psm.Size AS size, pm.Create_date, psm.Item_Qty
    FROM tbl_product_store_master psm JOIN tbl_product_master pm ON pm.ProductID = psm.ProductID
    LEFT JOIN tbl_category_master cm ON cm.CategoryID = psm.CategoryID LEFT JOIN tbl_brand_masterr bm ON bm.BrandID = psm.BrandID
   WHERE psm.StoreID = _StoreID AND psm.CategoryID = _CategoryID AND psm.Status = 1 AND psm.Is_VirtualItem = 0
     AND ((_action = '1' AND psm.BrandID = _BrandID) OR (_action = '2' AND IFNULL(psm.BrandID, 0) = 0))
   ORDER BY pm.Product_Name, psm.ProductStoreID
   LIMIT 21 OFFSET _offset;
  SELECT COUNT(*) AS _totalCount
    FROM tbl_product_store_master psm
   WHERE psm.StoreID = _StoreID AND psm.CategoryID = _CategoryID AND psm.Status = 1 AND psm.Is_VirtualItem = 0
     AND ((_action = '1' AND psm.BrandID = _BrandID) OR (_action = '2' AND IFNULL(psm.BrandID, 0) = 0));
  SELECT IFNULL(MAX(psm.SalePrice), 0) AS maxprice, IFNULL(MIN(psm.SalePrice), 0) AS minprice
    FROM tbl_product_store_master psm
   WHERE psm.StoreID = _StoreID AND psm.CategoryID = _CategoryID AND psm.Status = 1 AND psm.Is_VirtualItem = 0
     AND ((_action = '1' AND psm.BrandID = _BrandID) OR (_action = '2' AND IFNULL(psm.BrandID, 0) = 0));
END $$
DELIMITER ;
