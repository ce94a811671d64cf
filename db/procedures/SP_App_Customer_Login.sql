DROP PROCEDURE IF EXISTS SP_App_Customer_Login;
DELIMITER $$
CREATE PROCEDURE SP_App_Customer_Login(IN _emailid varchar(150), IN _password varchar(100), IN _deviceToke varchar(500))
BEGIN
  SELECT CustomerID, First_Name, Last_Name, Phone, Email, storeid AS StoreID, password AS Password, DOB, Notification_status, DeviceType
  FROM tbl_customer_master WHERE Status = 1 AND Email = _emailid AND password = _password;
END $$
DELIMITER ;
