DROP PROCEDURE IF EXISTS SP_App_DeliveryBoyUpdateKYC;
DELIMITER $$
CREATE PROCEDURE SP_App_DeliveryBoyUpdateKYC(IN deliveryboyid int, IN Imagepath varchar(500))
BEGIN
  UPDATE tbl_deliveryboy_detail d SET d.KYCImagePath = Imagepath WHERE d.DeliveryBoyID = deliveryboyid;
END $$
DELIMITER ;
