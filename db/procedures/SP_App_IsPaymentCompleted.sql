DROP PROCEDURE IF EXISTS SP_App_IsPaymentCompleted;
DELIMITER $$
CREATE PROCEDURE SP_App_IsPaymentCompleted(IN _ORDERNO varchar(50), IN _IsComplete int, IN _tipAmount varchar(30), IN _amount varchar(30),
  IN _PaymentType varchar(50), IN _processStatus varchar(50))
BEGIN
  -- the order has its payment (card paid = 1, cash on delivery = 0 until delivered) and goes to the store
  UPDATE tbl_order_master
     SET IsPayment_Completed = _IsComplete,
         Payment_Type = _PaymentType,
         ProcessStatus = _processStatus,
         Order_Tip_Amount = IFNULL(CAST(NULLIF(_tipAmount, '') AS DECIMAL(10,2)), Order_Tip_Amount)
   WHERE OrderNo = CAST(_ORDERNO AS UNSIGNED);
END $$
DELIMITER ;
