DROP PROCEDURE IF EXISTS SP_App_DeliveryBoy;
DELIMITER $$
CREATE PROCEDURE SP_App_DeliveryBoy(
  IN address varchar(500), IN city varchar(100), IN deliveryboyid varchar(50), IN tokenid varchar(500),
  IN email varchar(150), IN firstname varchar(100), IN lastname varchar(100), IN newpassword varchar(100),
  IN orderno varchar(50), IN password varchar(100), IN phoneno varchar(30), IN imagepath varchar(500),
  IN state varchar(100), IN _action varchar(10), IN customerid varchar(50), IN orderstatus varchar(50),
  IN processstatus varchar(50), IN storeid varchar(50), IN reasonforreject varchar(1000)
)
BEGIN
  -- 1 log in (active delivery boy by e-mail and password), 2 keep the device token of that login,
  -- 3 one delivery boy by id, 4 update profile with photo, 5 update profile without photo, 6 change password
  IF _action = '1' THEN
    SELECT d.DeliveryBoyID, d.ProfileImagePath, d.FirstName, d.LastName, d.StoreID, d.Address, d.State, d.City,
           d.PhoneNo, d.Email_address, d.password, d.IsActive, d.IsAproved
      FROM tbl_deliveryboy_detail d
     WHERE d.Email_address = email AND d.password = password AND d.IsActive = 1;
  ELSEIF _action = '2' THEN
    UPDATE tbl_deliveryboy_detail d SET d.TokenID = tokenid WHERE d.Email_address = email AND d.password = password;
  ELSEIF _action = '3' THEN
    SELECT d.DeliveryBoyID, d.FirstName, d.LastName, d.StoreID, d.Address, d.State, d.City, d.PhoneNo,
           d.Email_address, d.password, d.IsActive, d.IsAproved, d.CreateDate
      FROM tbl_deliveryboy_detail d
     WHERE d.DeliveryBoyID = CAST(IFNULL(NULLIF(deliveryboyid, ''), '0') AS UNSIGNED) AND d.IsActive = 1;
  ELSEIF _action = '4' OR _action = '5' THEN
    UPDATE tbl_deliveryboy_detail d
       SET d.ProfileImagePath = IF(_action = '4', imagepath, d.ProfileImagePath),
           d.FirstName = firstname, d.LastName = lastname, d.Address = address, d.State = state,
           d.City = city, d.PhoneNo = phoneno, d.Email_address = email
     WHERE d.DeliveryBoyID = CAST(IFNULL(NULLIF(deliveryboyid, ''), '0') AS UNSIGNED);
  ELSEIF _action = '6' THEN
    UPDATE tbl_deliveryboy_detail d SET d.password = newpassword
     WHERE d.DeliveryBoyID = CAST(IFNULL(NULLIF(deliveryboyid, ''), '0') AS UNSIGNED) AND d.password = password;
  END IF;
END $$
DELIMITER ;
