DROP PROCEDURE IF EXISTS SP_Size_GetSizeList;
DELIMITER $$
CREATE PROCEDURE SP_Size_GetSizeList()
BEGIN
  SELECT s.ID, s.SizeName, s.Descripation FROM tbl_size_master s ORDER BY s.SizeName;
END $$
DELIMITER ;
