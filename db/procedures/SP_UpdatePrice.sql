DROP PROCEDURE IF EXISTS SP_UpdatePrice;
DELIMITER $$
CREATE PROCEDURE SP_UpdatePrice(IN ProductStoreID int, IN category int, IN brand int, IN store bigint, IN price decimal(10,2))
BEGIN
  UPDATE tbl_product_store_master p SET p.SalePrice = price WHERE p.ProductStoreID = ProductStoreID AND p.StoreID = store;
END $$
DELIMITER ;
