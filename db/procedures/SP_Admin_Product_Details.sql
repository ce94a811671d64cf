DROP PROCEDURE IF EXISTS SP_Admin_Product_Details;
DELIMITER $$
CREATE PROCEDURE SP_Admin_Product_Details(
  IN _action int,
  IN _upcCode varchar(100)
)
BEGIN
  -- 1 size list for the product form, 2 product with this UPC
  IF _action = 1 THEN
    SELECT s.SizeName AS size FROM tbl_size_master s WHERE IFNULL(s.SizeName, '') <> '' ORDER BY s.SizeName;
  ELSEIF _action = 2 THEN
    SELECT p.* FROM tbl_product_master p WHERE p.Upc_Code = TRIM(_upcCode);
  END IF;
END $$
DELIMITER ;
