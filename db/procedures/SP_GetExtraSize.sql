DROP PROCEDURE IF EXISTS SP_GetExtraSize;
DELIMITER $$
CREATE PROCEDURE SP_GetExtraSize()
BEGIN
  -- sizes that no master or store product uses
  SELECT s.ID AS id, s.SizeName AS sizename
    FROM tbl_size_master s
   WHERE NOT EXISTS (SELECT 1 FROM tbl_product_master p WHERE p.Size = s.SizeName)
     AND NOT EXISTS (SELECT 1 FROM tbl_product_store_master ps WHERE ps.Size = s.SizeName);
END $$
DELIMITER ;
