DROP PROCEDURE IF EXISTS SP_Report_Order_Reject_DoorDash;
DELIMITER $$
CREATE PROCEDURE SP_Report_Order_Reject_DoorDash(
  IN _Storeid bigint,
  IN _FromDate varchar(30),
  IN _ToDate varchar(30)
)
BEGIN
  -- the store's DoorDash orders between the dates whose delivery DoorDash cancelled
  SELECT om.Order_Date, om.OrderNo, om.ProcessStatus, om.Order_Delivary_Type, om.Total_Payment_Amount
    FROM tbl_order_master om
   WHERE om.StoreID = _Storeid AND om.Delivery_Through_Type = 'DOOR DASH DELIVERY' AND om.Dash_Order_Status = 'cancelled'
     AND DATE(om.Order_Date) BETWEEN DATE(_FromDate) AND DATE(_ToDate)
   ORDER BY om.Order_Date;
END $$
DELIMITER ;
