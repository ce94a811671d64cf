DROP PROCEDURE IF EXISTS SP_UploadDataConfig_Delete;
DELIMITER $$
CREATE PROCEDURE SP_UploadDataConfig_Delete(
  IN Id varchar(20),
  IN IsDeleted int
)
BEGIN
  -- 1 marks a store's upload category deleted, 0 makes it active again
  UPDATE tbl_store_category_ids_for_data_upload t SET t.IsDeleted = IsDeleted WHERE t.id = Id;
END $$
DELIMITER ;
