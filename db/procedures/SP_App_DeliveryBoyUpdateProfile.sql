DROP PROCEDURE IF EXISTS SP_App_DeliveryBoyUpdateProfile;
DELIMITER $$
CREATE PROCEDURE SP_App_DeliveryBoyUpdateProfile(IN deliveryboyid int, IN Imagepath varchar(500))
BEGIN
  UPDATE tbl_deliveryboy_detail d SET d.ProfileImagePath = Imagepath WHERE d.DeliveryBoyID = deliveryboyid;
END $$
DELIMITER ;
