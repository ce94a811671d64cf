DROP PROCEDURE IF EXISTS SP_Report_Delivery_Boy_Rejected_Order_Details;
DELIMITER $$
CREATE PROCEDURE SP_Report_Delivery_Boy_Rejected_Order_Details(
  IN _storeid int,
  IN _fromdate varchar(30),
  IN _todate varchar(30),
  IN _delboyid varchar(20)
)
BEGIN
  -- orders of the store that a delivery boy (0 = any) turned down between the dates
  SELECT h.Entery_Date_Time AS `Date`, h.OrderNo, om.Total_Payment_Amount AS totalamount, db.FirstName, db.LastName,
         (SELECT SUM(od.Qty) FROM tbl_order_detail od WHERE od.OrderNo = h.OrderNo) AS totalqty
    FROM tbl_order_history_details h
    INNER JOIN tbl_order_master om ON om.OrderNo = h.OrderNo
    INNER JOIN tbl_deliveryboy_detail db ON db.DeliveryBoyID = h.DeliveryBoyID
   WHERE om.StoreID = _storeid AND h.Process_Status = 'Rejected'
     AND DATE(h.Entery_Date_Time) BETWEEN DATE(_fromdate) AND DATE(_todate)
     AND (IFNULL(_delboyid, '0') IN ('', '0') OR h.DeliveryBoyID = CAST(_delboyid AS UNSIGNED))
   ORDER BY h.Entery_Date_Time;
END $$
DELIMITER ;
