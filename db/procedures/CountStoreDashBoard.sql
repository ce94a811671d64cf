DROP PROCEDURE IF EXISTS CountStoreDashBoard;
DELIMITER $$
CREATE PROCEDURE CountStoreDashBoard(
  IN SID bigint
)
BEGIN
  -- store dashboard counts: the store's customers, and the categories, brands and items it sells
  SELECT (SELECT COUNT(*) FROM tbl_customer_master c WHERE c.storeid = SID) AS countCustomer,
         (SELECT COUNT(DISTINCT ps.CategoryID) FROM tbl_product_store_master ps WHERE ps.Status = 1 AND ps.StoreID = SID) AS countCatagory,
         (SELECT COUNT(DISTINCT ps.BrandID) FROM tbl_product_store_master ps WHERE ps.Status = 1 AND ps.StoreID = SID) AS countBrand,
         (SELECT COUNT(DISTINCT ps.ProductID) FROM tbl_product_store_master ps WHERE ps.Status = 1 AND ps.StoreID = SID) AS countItems;
END $$
DELIMITER ;
