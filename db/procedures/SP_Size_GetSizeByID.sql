DROP PROCEDURE IF EXISTS SP_Size_GetSizeByID;
DELIMITER $$
CREATE PROCEDURE SP_Size_GetSizeByID(
  IN ID bigint
)
BEGIN
  SELECT s.ID, s.SizeName, s.Descripation FROM tbl_size_master s WHERE s.ID = ID;
END $$
DELIMITER ;
