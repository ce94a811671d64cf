DROP PROCEDURE IF EXISTS SP_App_SavePayment_Details;
DELIMITER $$
CREATE PROCEDURE SP_App_SavePayment_Details(IN _Payment_Type varchar(50), IN _OrderNumber varchar(50), IN _Amount varchar(30))
BEGIN
  INSERT INTO tbl_payment_details (OrderNumber, OrderID, CustomerID, Payment_Type, Amount, Date, IsSuccess)
  SELECT om.OrderNo, om.OrderID, om.CustomerID, _Payment_Type, CAST(IFNULL(NULLIF(_Amount, ''), '0') AS DECIMAL(10,2)), NOW(), 1
  FROM tbl_order_master om WHERE om.OrderNo = CAST(_OrderNumber AS UNSIGNED) LIMIT 1;
END $$
DELIMITER ;
