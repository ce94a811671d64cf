DROP PROCEDURE IF EXISTS SP_App_SaveTransctionDetails;
DELIMITER $$
CREATE PROCEDURE SP_App_SaveTransctionDetails(
  IN _action int, IN _OrderNo varchar(50), IN _ResponseID varchar(50), IN _ResponseText varchar(1000), IN _AuthCode varchar(100),
  IN _TransactonID varchar(100), IN _Type varchar(20), IN _ResponseCode varchar(20), IN _CvvResponse varchar(20),
  IN _AvsResponse varchar(20), IN Transaction_type varchar(20))
BEGIN
  -- 1: the gateway approved the transaction, 2: it declined it
  INSERT INTO tbl_payment_transaction_details (OrderNo, ResponseID, ResponseText, AuthCode, TransactonID, Type, ResponseCode, CvvResponse, AvsResponse, Transaction_type, IsSuccess, Create_Date)
  VALUES (_OrderNo, _ResponseID, _ResponseText, _AuthCode, _TransactonID, _Type, _ResponseCode, _CvvResponse, _AvsResponse, Transaction_type, IF(_action = 1, 1, 0), NOW());
END $$
DELIMITER ;
