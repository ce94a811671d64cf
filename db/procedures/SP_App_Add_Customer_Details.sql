DROP PROCEDURE IF EXISTS SP_App_Add_Customer_Details;
DELIMITER $$
CREATE PROCEDURE SP_App_Add_Customer_Details(
  IN _Action varchar(5), IN _custID varchar(20), IN _Last_Name varchar(100), IN _First_Name varchar(100),
  IN _Phone varchar(30), IN _Email varchar(150), IN _Password varchar(100), IN _DOB varchar(20),
  IN _Country varchar(100), IN _Status varchar(5), IN _Device_Token varchar(500),
  IN _Notification_status varchar(10), IN _DeviceType varchar(20), IN _storeID varchar(20))
BEGIN
  IF _Action = '1' THEN
    -- register
    INSERT INTO tbl_customer_master (First_Name, Last_Name, Email, Phone, password, DOB, storeid, Device_Token, DeviceType, Status, Country, Notification_status, Create_Date)
    VALUES (_First_Name, _Last_Name, _Email, _Phone, _Password, _DOB, IFNULL(NULLIF(_storeID, ''), 0), _Device_Token, _DeviceType, _Status, _Country, IFNULL(_Notification_status, '1'), NOW());
  ELSEIF _Action = '2' THEN
    -- device token
    UPDATE tbl_customer_master SET Device_Token = _Device_Token, DeviceType = IFNULL(_DeviceType, DeviceType) WHERE CustomerID = _custID;
  ELSEIF _Action = '3' THEN
    SELECT CustomerID, First_Name, Last_Name, Phone, Email, storeid AS StoreID, password AS Password, DOB, Device_Token, Notification_status, DeviceType
    FROM tbl_customer_master WHERE CustomerID = _custID AND Status = 1;
  ELSEIF _Action = '4' THEN
    UPDATE tbl_customer_master SET Notification_status = _Notification_status WHERE CustomerID = _custID;
  ELSEIF _Action = '5' THEN
    -- edit profile
    UPDATE tbl_customer_master SET First_Name = _First_Name, Last_Name = _Last_Name, Phone = _Phone, Email = _Email, DOB = _DOB,
      Country = IFNULL(_Country, Country) WHERE CustomerID = _custID;
  ELSEIF _Action = '6' THEN
    -- delete account
    UPDATE tbl_customer_master SET Status = 0 WHERE CustomerID = _custID;
  ELSEIF _Action = '7' THEN
    UPDATE tbl_customer_master SET password = _Password WHERE CustomerID = _custID;
  ELSEIF _Action = '8' THEN
    UPDATE tbl_customer_master SET storeid = _storeID WHERE CustomerID = _custID;
  ELSEIF _Action = '9' THEN
    -- who else holds this e-mail / this phone
    SELECT CustomerID FROM tbl_customer_master WHERE Status = 1 AND Email = _Email;
    SELECT CustomerID FROM tbl_customer_master WHERE Status = 1 AND Phone = _Phone;
  END IF;
END $$
DELIMITER ;
