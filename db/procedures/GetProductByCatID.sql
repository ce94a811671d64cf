DROP PROCEDURE IF EXISTS GetProductByCatID;
DELIMITER $$
CREATE PROCEDURE GetProductByCatID(
  IN ID bigint
)
BEGIN
  -- products of a category; 0 = every category
  SELECT p.ProductID, p.Upc_Code, IFNULL(p.CategoryID, 0) AS CategoryID, IFNULL(p.BrandID, 0) AS BrandID, p.Product_Name,
         p.Description_Small, p.Description_Detail, p.Size, p.Status, p.ImagePath, p.GalleryFolder
    FROM tbl_product_master p
   WHERE ID = 0 OR p.CategoryID = ID
   ORDER BY p.ProductID DESC;
END $$
DELIMITER ;
