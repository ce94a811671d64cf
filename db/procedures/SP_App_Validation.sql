DROP PROCEDURE IF EXISTS SP_App_Validation;
DELIMITER $$
CREATE PROCEDURE SP_App_Validation(IN _action varchar(5), IN _email varchar(150), IN _phoneNumber varchar(30))
BEGIN
  IF _action = '1' THEN
    SELECT CustomerID FROM tbl_customer_master WHERE Status = 1 AND (Email = _email OR Phone = _phoneNumber);
  END IF;
END $$
DELIMITER ;
