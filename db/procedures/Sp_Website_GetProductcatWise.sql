DROP PROCEDURE IF EXISTS Sp_Website_GetProductcatWise;
DELIMITER $$
CREATE PROCEDURE Sp_Website_GetProductcatWise(IN _CategoryID varchar(50), IN _BrandID varchar(50), IN _StoreID varchar(50),
  IN _action varchar(10), IN _offset int)
BEGIN
  -- a page (21) of the store's items for sale in a category: 1 all brands, 2 one brand; then their total count
  SELECT CM.Category_Name AS category_name, BM.BrandName AS brandname, SM.ProductID, SM.ProductStoreID, SM.CategoryID,
         IFNULL(SM.BrandID, 0) AS BrandID, PM.Upc_Code, PM.Product_Name, SM.SalePrice, SM.RegularPrice, SM.Deposit_Amount, SM.Discount,
         PM.Description_Small, PM.Description_Detail, SM.Is_once_on_Address, SM.is_once_inday, SM.Is_once_inlife,
         PM.ImagePath, CM.ImagePath AS _catImage, PM.Size AS _psize, PM.Create_date, SM.Item_Qty
    FROM tbl_product_store_master SM
   INNER JOIN tbl_product_master PM ON PM.ProductID = SM.ProductID
   INNER JOIN tbl_category_master CM ON CM.CategoryID = SM.CategoryID
    LEFT JOIN tbl_brand_masterr BM ON BM.BrandID = SM.BrandID
   WHERE SM.StoreID = CAST(_StoreID AS UNSIGNED) AND SM.CategoryID = CAST(_CategoryID AS UNSIGNED)
     AND (_action <> '2' OR SM.BrandID = CAST(_BrandID AS UNSIGNED))
     AND SM.Status = 1 AND SM.Item_Qty > 0
   ORDER BY PM.Product_Name, SM.ProductStoreID
   LIMIT 21 OFFSET _offset;

  SELECT COUNT(*) AS _totalCount
    FROM tbl_product_store_master SM
   INNER JOIN tbl_product_master PM ON PM.ProductID = SM.ProductID
   WHERE SM.StoreID = CAST(_StoreID AS UNSIGNED) AND SM.CategoryID = CAST(_CategoryID AS UNSIGNED)
     AND (_action <> '2' OR SM.BrandID = CAST(_BrandID AS UNSIGNED))
     AND SM.Status = 1 AND SM.Item_Qty > 0;
END $$
DELIMITER ;
