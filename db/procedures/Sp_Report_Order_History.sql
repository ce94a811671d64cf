DROP PROCEDURE IF EXISTS Sp_Report_Order_History;
DELIMITER $$
CREATE PROCEDURE Sp_Report_Order_History(
  IN _storeID bigint,
  IN _action int,
  IN _processstatus varchar(50),
  IN DeliveryType varchar(50),
  IN _delboyid varchar(20),
  IN _frmdate varchar(30),
  IN _todate varchar(30)
)
BEGIN
  -- the store's orders placed between the dates:
  -- 1 in the given status (cancelled / rejected), 3 in the given status and delivery type,
  -- 2 in the given status and delivered by the given delivery boy (0 = any)
  SELECT om.Delivery_Through_Type, om.Order_Date AS order_Date, om.OrderNo, om.ProcessStatus, om.Order_Delivary_Type,
         dd.first_name, dd.last_name, db.FirstName, db.LastName, om.Total_Payment_Amount, om.Total_GiftCard_Reddem_value
    FROM tbl_order_master om
    LEFT JOIN tbl_deliveryboy_detail db ON db.DeliveryBoyID = om.DelivaryboyID
    LEFT JOIN dasher_driver_details dd ON dd.DasherDetailID = (SELECT MAX(x.DasherDetailID) FROM dasher_driver_details x WHERE x.orderno = om.OrderNo)
   WHERE om.StoreID = _storeID AND om.ProcessStatus = _processstatus
     AND DATE(om.Order_Date) BETWEEN DATE(_frmdate) AND DATE(_todate)
     AND (_action <> 3 OR om.Order_Delivary_Type = DeliveryType)
     AND (_action <> 2 OR (om.DelivaryboyID > 0 AND (IFNULL(_delboyid, '0') IN ('', '0') OR om.DelivaryboyID = CAST(_delboyid AS UNSIGNED))))
   ORDER BY om.Order_Date;
END $$
DELIMITER ;
