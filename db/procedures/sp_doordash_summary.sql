DROP PROCEDURE IF EXISTS sp_doordash_summary;
DELIMITER $$
CREATE PROCEDURE sp_doordash_summary(
  IN _Action int,
  IN _startdate varchar(20),
  IN _endate varchar(20),
  IN _deliverydate varchar(20),
  IN _cancellationdate varchar(20),
  IN _doordashid varchar(100),
  IN _deliveryid varchar(100),
  IN _driveorderid varchar(100),
  IN _storeid varchar(20),
  IN _isreturndelivery varchar(10),
  IN _ordertotal varchar(20),
  IN _commisiontotal varchar(20),
  IN _commisiontax varchar(20),
  IN _adjustment varchar(20),
  IN _cashadjustment varchar(20),
  IN _dashertip varchar(20),
  IN _aggregatorfee varchar(20),
  IN _acceptanceratefee varchar(20),
  IN _totalcharge varchar(20),
  IN _notes varchar(1000),
  IN _orderno varchar(30)
)
BEGIN
  -- 1: one row of an imported monthly DoorDash summary
  IF _Action = 1 THEN
    INSERT INTO tbl_doordash_summary (Start_Date, End_Date, Delivery_Date, Cancellation_Date, Doordash_Id, Delivery_Id, Drive_Order_Id, Storeid,
           Is_Return_Delivery, Order_Total, Commision_Total, Commision_Tax, Adjustment, Cash_Adjustment, Dasher_Tip, Aggregator_Fee,
           Acceptance_Rate_Fee, Total_Charge, Notes, OrderNo)
    VALUES (_startdate, _endate, _deliverydate, _cancellationdate, _doordashid, _deliveryid, _driveorderid, NULLIF(_storeid, ''),
            _isreturndelivery, NULLIF(_ordertotal, ''), NULLIF(_commisiontotal, ''), NULLIF(_commisiontax, ''), NULLIF(_adjustment, ''),
            NULLIF(_cashadjustment, ''), NULLIF(_dashertip, ''), NULLIF(_aggregatorfee, ''), NULLIF(_acceptanceratefee, ''),
            NULLIF(_totalcharge, ''), _notes, NULLIF(_orderno, ''));
  END IF;
END $$
DELIMITER ;
