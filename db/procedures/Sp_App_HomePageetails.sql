DROP PROCEDURE IF EXISTS Sp_App_HomePageetails;
DELIMITER $$
CREATE PROCEDURE Sp_App_HomePageetails(IN _action varchar(5), IN _StoreID varchar(20), IN _custID varchar(20), IN _catID varchar(20), IN _brandID varchar(20))
BEGIN
  IF _action = '1' THEN
    -- the order statuses the app shows
    SELECT 1 AS StatusID, 'In Queue' AS Status_Title UNION ALL SELECT 2, 'Pending' UNION ALL SELECT 3, 'Accepted'
    UNION ALL SELECT 4, 'Assigned' UNION ALL SELECT 5, 'Dispatched' UNION ALL SELECT 6, 'Delivered'
    UNION ALL SELECT 7, 'Not Accept' UNION ALL SELECT 8, 'Rejected' UNION ALL SELECT 9, 'Cancelled';
  ELSEIF _action = '2' THEN
    -- home page slider
    SELECT ImagePath, Display_Order, ImageID, CategoryID, BrandID, ItemCode, Link FROM tbl_slider_master
     WHERE Status = 1 ORDER BY CAST(Display_Order AS SIGNED), ImageID;
  ELSEIF _action = '3' THEN
    -- the categories the store sells, with their brand count and price range
    SELECT cm.CategoryID AS categoryid, cm.Category_Name, cm.TaxID, cm.Title, cm.Small_Description, cm.Display_Order,
           COUNT(DISTINCT IF(psm.BrandID > 0, psm.BrandID, NULL)) AS tot_count, MAX(psm.SalePrice) AS maxprice, MIN(psm.SalePrice) AS minprice, cm.ImagePath
      FROM tbl_category_master cm JOIN tbl_product_store_master psm ON psm.CategoryID = cm.CategoryID
     WHERE psm.StoreID = _StoreID AND psm.Status = 1 AND psm.Is_VirtualItem = 0 AND cm.Status = 1 AND cm.NoDisplayInApp = 1
     GROUP BY cm.CategoryID, cm.Category_Name, cm.TaxID, cm.Title, cm.Small_Description, cm.Display_Order, cm.ImagePath
     ORDER BY cm.Display_Order, cm.Category_Name;
  ELSEIF _action = '5' THEN
    -- the store's top picks
    SELECT psm.ProductStoreID, psm.ProductID, psm.CategoryID, psm.BrandID, psm.Upc_Code, pm.Product_Name, psm.SalePrice, psm.Size AS _itemSize,
           psm.RegularPrice, psm.Deposit_Amount, psm.Discount, pm.Description_Detail, pm.Description_Small, psm.Item_Qty, psm.PurQtyLimit,
           psm.Is_once_on_Address + 0 AS Is_once_on_Address, psm.is_once_inday + 0 AS is_once_inday, psm.Is_once_inlife + 0 AS Is_once_inlife, pm.ImagePath
      FROM tbl_product_store_master psm JOIN tbl_product_master pm ON pm.ProductID = psm.ProductID
     WHERE psm.StoreID = _StoreID AND psm.Status = 1 AND psm.Is_Top_Pic = 1 AND psm.Is_VirtualItem = 0
     ORDER BY pm.Product_Name;
  ELSEIF _action = '7' THEN
    -- the brands of a category in the store, with their item count
    SELECT psm.CategoryID, bm.BrandID AS brandID, COUNT(*) AS tot_count, bm.BrandName, bm.Title, bm.Small_description, bm.ImagePath
      FROM tbl_product_store_master psm JOIN tbl_brand_masterr bm ON bm.BrandID = psm.BrandID
     WHERE psm.StoreID = _StoreID AND psm.CategoryID = _catID AND psm.Status = 1 AND psm.Is_VirtualItem = 0 AND bm.Status = 1
     GROUP BY psm.CategoryID, bm.BrandID, bm.BrandName, bm.Title, bm.Small_description, bm.ImagePath
     ORDER BY bm.BrandName;
  END IF;
END $$
DELIMITER ;
