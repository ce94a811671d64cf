DROP PROCEDURE IF EXISTS SP_GEtItemForMove;
DELIMITER $$
CREATE PROCEDURE SP_GEtItemForMove(
  IN catID bigint,
  IN brandID bigint,
  IN IsNewItem int
)
BEGIN
  -- master products of a category and brand
  SELECT p.ProductID, p.Upc_Code, p.BrandID, p.CategoryID, p.Product_Name, p.Description_Small, p.Description_Detail,
         p.Size, p.Status, p.ImagePath, p.GalleryFolder, c.Category_Name, b.BrandName
    FROM tbl_product_master p
   INNER JOIN tbl_category_master c ON c.CategoryID = p.CategoryID
    LEFT JOIN tbl_brand_masterr b ON b.BrandID = p.BrandID
   WHERE p.CategoryID = catID AND p.BrandID = brandID
   ORDER BY p.Product_Name;
END $$
DELIMITER ;
