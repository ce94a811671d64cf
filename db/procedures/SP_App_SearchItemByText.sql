DROP PROCEDURE IF EXISTS SP_App_SearchItemByText;
DELIMITER $$
CREATE PROCEDURE SP_App_SearchItemByText(IN _action int, IN storeid varchar(20), IN productname varchar(200), IN size varchar(100),
  IN _offsetValue int, IN _catID decimal(20,0), IN _brandID decimal(20,0))
BEGIN
  DECLARE v_offset int DEFAULT IFNULL(_offsetValue, 0);
  -- 2: a page of the store's items whose name contains the text (and of the size, when given)
  IF _action = 2 THEN
    SELECT psm.ProductID, psm.CategoryID, psm.BrandID, psm.Upc_Code, pm.Product_Name, psm.SalePrice, psm.RegularPrice, psm.Deposit_Amount, psm.Tax_Amount,
           psm.Discount, pm.Description_Small, pm.Description_Detail, pm.ImagePath, psm.Size AS _psize
      FROM tbl_product_store_master psm JOIN tbl_product_master pm ON pm.ProductID = psm.ProductID
     WHERE psm.StoreID = storeid AND psm.Status = 1 AND psm.Is_VirtualItem = 0 AND pm.Product_Name LIKE CONCAT('%', productname, '%')
       AND (size IS NULL OR size = '' OR size = '0' OR psm.Size = size)
       AND (_catID IS NULL OR psm.CategoryID = _catID) AND (_brandID IS NULL OR psm.BrandID = _brandID)
     ORDER BY pm.Product_Name, psm.ProductStoreID
     LIMIT 21 OFFSET v_offset;
    SELECT COUNT(*) AS _totalCount
      FROM tbl_product_store_master psm JOIN tbl_product_master pm ON pm.ProductID = psm.ProductID
     WHERE psm.StoreID = storeid AND psm.Status = 1 AND psm.Is_VirtualItem = 0 AND pm.Product_Name LIKE CONCAT('%', productname, '%')
       AND (size IS NULL OR size = '' OR size = '0' OR psm.Size = size)
       AND (_catID IS NULL OR psm.CategoryID = _catID) AND (_brandID IS NULL OR psm.BrandID = _brandID);
  END IF;
END $$
DELIMITER ;
