DROP PROCEDURE IF EXISTS SP_Payment_GetTransID;
DELIMITER $$
CREATE PROCEDURE SP_Payment_GetTransID(IN _OrderNo varchar(50))
BEGIN
  -- the approved sale transaction of an order
  SELECT TransactonID FROM tbl_payment_transaction_details
  WHERE OrderNo = _OrderNo AND IsSuccess = 1 AND Transaction_type = 'SALES'
  ORDER BY ID DESC LIMIT 1;
END $$
DELIMITER ;
