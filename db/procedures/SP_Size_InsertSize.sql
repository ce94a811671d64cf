DROP PROCEDURE IF EXISTS SP_Size_InsertSize;
DELIMITER $$
CREATE PROCEDURE SP_Size_InsertSize(
  IN SizeName varchar(100),
  IN description varchar(1000)
)
BEGIN
  INSERT INTO tbl_size_master (SizeName, Descripation) VALUES (SizeName, description);
END $$
DELIMITER ;
