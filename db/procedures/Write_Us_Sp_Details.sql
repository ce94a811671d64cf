DROP PROCEDURE IF EXISTS Write_Us_Sp_Details;
DELIMITER $$
CREATE PROCEDURE Write_Us_Sp_Details(IN _action int, IN _Subject varchar(500), IN _Content text, IN _CustID varchar(20), IN _StoreID varchar(20))
BEGIN
  -- 1: a customer's message to the store
  IF _action = 1 THEN
    INSERT INTO tbl_write_us_details (StoreID, CustomerID, Subject, Content, Entry_Date)
    VALUES (IFNULL(NULLIF(_StoreID, ''), 0), IFNULL(NULLIF(_CustID, ''), 0), _Subject, _Content, NOW());
  END IF;
END $$
DELIMITER ;
