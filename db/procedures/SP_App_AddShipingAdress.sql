DROP PROCEDURE IF EXISTS SP_App_AddShipingAdress;
DELIMITER $$
CREATE PROCEDURE SP_App_AddShipingAdress(
  IN _Action varchar(5), IN _custID varchar(20), IN _name varchar(150), IN _adress1 varchar(300), IN _adress2 varchar(300),
  IN _state varchar(100), IN _zip varchar(20), IN _country varchar(100), IN _phone varchar(30), IN _date varchar(30),
  IN _latitue varchar(50), IN _longititude varchar(50), IN _city varchar(100), IN _shhipingID varchar(20), IN _addressType varchar(50))
BEGIN
  IF _Action = '1' THEN
    INSERT INTO tbl_customer_shipping_address (Customer_id, Shipping_No, Name, Address1, Address2, City, State, ZipCode, Country, PhoneNo, Latitude, Longititude, AdressType, Create_Date, Status)
    SELECT _custID, COUNT(*) + 1, _name, _adress1, _adress2, _city, _state, _zip, _country, _phone, _latitue, _longititude, _addressType, NOW(), 1
    FROM tbl_customer_shipping_address WHERE Customer_id = _custID;
  ELSEIF _Action = '2' THEN
    UPDATE tbl_customer_shipping_address SET Name = _name, Address1 = _adress1, Address2 = _adress2, City = _city, State = _state, ZipCode = _zip,
      Country = _country, PhoneNo = _phone, Latitude = _latitue, Longititude = _longititude, AdressType = _addressType
    WHERE ShippingID = _shhipingID AND Customer_id = _custID;
  ELSEIF _Action = '3' THEN
    SELECT ShippingID, Address1, Address2, Shipping_No, Customer_id, Name, City, State, ZipCode, Country, PhoneNo, Latitude, Longititude, AdressType
    FROM tbl_customer_shipping_address WHERE Customer_id = _custID AND Status = 1 ORDER BY ShippingID;
  ELSEIF _Action = '4' THEN
    UPDATE tbl_customer_shipping_address SET Status = 0 WHERE ShippingID = _shhipingID AND Customer_id = _custID;
  END IF;
END $$
DELIMITER ;
