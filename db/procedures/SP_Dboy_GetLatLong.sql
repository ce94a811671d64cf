DROP PROCEDURE IF EXISTS SP_Dboy_GetLatLong;
DELIMITER $$
CREATE PROCEDURE SP_Dboy_GetLatLong(IN _dboyID varchar(50))
BEGIN
  SELECT Latitude, Longititude FROM tbl_deliveryboy_detail
   WHERE DeliveryBoyID = CAST(IFNULL(NULLIF(_dboyID, ''), '0') AS UNSIGNED);
END $$
DELIMITER ;
