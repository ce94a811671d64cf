DROP PROCEDURE IF EXISTS SP_Dboy_UpdateDeliverboyLatLong;
DELIMITER $$
CREATE PROCEDURE SP_Dboy_UpdateDeliverboyLatLong(IN _lat varchar(50), IN _long varchar(50), IN _dboyID varchar(50))
BEGIN
  UPDATE tbl_deliveryboy_detail SET Latitude = _lat, Longititude = _long
   WHERE DeliveryBoyID = CAST(IFNULL(NULLIF(_dboyID, ''), '0') AS UNSIGNED);
END $$
DELIMITER ;
