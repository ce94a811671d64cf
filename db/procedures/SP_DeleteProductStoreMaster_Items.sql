DROP PROCEDURE IF EXISTS SP_DeleteProductStoreMaster_Items;
DELIMITER $$
CREATE PROCEDURE SP_DeleteProductStoreMaster_Items(
  IN storeid int,
  IN categoryid int
)
BEGIN
  -- the store's items of a category whose POS upload was removed
  DELETE p FROM tbl_product_store_master p WHERE p.StoreID = storeid AND p.CategoryID = categoryid;
END $$
DELIMITER ;
