DROP PROCEDURE IF EXISTS SP_DeleteSaleTime;
DELIMITER $$
CREATE PROCEDURE SP_DeleteSaleTime(IN catid int, IN StoreID int)
BEGIN
  DELETE FROM tbl_item_sale_setting_details WHERE cat_id = catid AND tbl_item_sale_setting_details.StoreID = StoreID;
END $$
DELIMITER ;
