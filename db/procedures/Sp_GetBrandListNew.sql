DROP PROCEDURE IF EXISTS Sp_GetBrandListNew;
DELIMITER $$
CREATE PROCEDURE Sp_GetBrandListNew(IN _action int, IN _StoreID varchar(20), IN _custID varchar(20), IN _catID varchar(20), IN _brandID varchar(20), IN _offset int)
BEGIN
  DECLARE v_offset int DEFAULT IFNULL(_offset, 0);
  IF _action = 1 THEN
    -- a page (10) of the brands of a category in the store, with their item count; the featured brand 869 when the store sells it;
    -- then all of the category's brands
    SELECT psm.CategoryID, bm.BrandID AS brandID, COUNT(*) AS tot_count, bm.BrandName, bm.Title, bm.Small_description, bm.ImagePath
      FROM tbl_product_store_master psm JOIN tbl_brand_masterr bm ON bm.BrandID = psm.BrandID
     WHERE psm.StoreID = _StoreID AND psm.CategoryID = _catID AND psm.Status = 1 AND psm.Is_VirtualItem = 0 AND bm.Status = 1
     GROUP BY psm.CategoryID, bm.BrandID, bm.BrandName, bm.Title, bm.Small_description, bm.ImagePath
     ORDER BY bm.BrandName
     LIMIT 10 OFFSET v_offset;
    SELECT DISTINCT psm.CategoryID, bm.BrandID AS brandID, bm.BrandName, bm.Title, bm.Small_description, bm.ImagePath
      FROM tbl_product_store_master psm JOIN tbl_brand_masterr bm ON bm.BrandID = psm.BrandID
     WHERE psm.StoreID = _StoreID AND psm.CategoryID = _catID AND psm.BrandID = 869 AND psm.Status = 1 AND psm.Is_VirtualItem = 0 AND bm.Status = 1;
    SELECT DISTINCT psm.BrandID FROM tbl_product_store_master psm JOIN tbl_brand_masterr bm ON bm.BrandID = psm.BrandID
     WHERE psm.StoreID = _StoreID AND psm.CategoryID = _catID AND psm.Status = 1 AND psm.Is_VirtualItem = 0 AND bm.Status = 1;
  ELSEIF _action = 2 THEN
    -- a page of a brand's items in the store
    SELECT cm.Category_Name AS category_name, bm.BrandName AS brandname, psm.ProductID, psm.ProductStoreID, psm.CategoryID, psm.BrandID, psm.Upc_Code,
           pm.Product_Name, psm.SalePrice, psm.RegularPrice, psm.Deposit_Amount, psm.Discount, pm.Description_Small, pm.Description_Detail, psm.PurQtyLimit,
           psm.Is_once_on_Address + 0 AS Is_once_on_Address, psm.is_once_inday + 0 AS is_once_inday, psm.Is_once_inlife + 0 AS Is_once_inlife,
           pm.ImagePath, cm.ImagePath AS _catImage, psm.Size AS _psize, pm.Create_date, psm.Item_Qty
      FROM tbl_product_store_master psm JOIN tbl_product_master pm ON pm.ProductID = psm.ProductID
      LEFT JOIN tbl_category_master cm ON cm.CategoryID = psm.CategoryID LEFT JOIN tbl_brand_masterr bm ON bm.BrandID = psm.BrandID
     WHERE psm.StoreID = _StoreID AND psm.CategoryID = _catID AND psm.BrandID = _brandID AND psm.Status = 1 AND psm.Is_VirtualItem = 0
     ORDER BY pm.Product_Name, psm.ProductStoreID
     LIMIT 21 OFFSET v_offset;
    SELECT COUNT(*) AS _totalCount FROM tbl_product_store_master psm
     WHERE psm.StoreID = _StoreID AND psm.CategoryID = _catID AND psm.BrandID = _brandID AND psm.Status = 1 AND psm.Is_VirtualItem = 0;
  END IF;
END $$
DELIMITER ;
