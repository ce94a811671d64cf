DROP PROCEDURE IF EXISTS SP_Size_UpdateSIze;
DELIMITER $$
CREATE PROCEDURE SP_Size_UpdateSIze(
  IN ID int,
  IN SizeName varchar(100),
  IN Description varchar(1000)
)
BEGIN
  UPDATE tbl_size_master s SET s.SizeName = SizeName, s.Descripation = Description WHERE s.ID = ID;
END $$
DELIMITER ;
