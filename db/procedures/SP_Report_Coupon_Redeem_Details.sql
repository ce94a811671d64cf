DROP PROCEDURE IF EXISTS SP_Report_Coupon_Redeem_Details;
DELIMITER $$
CREATE PROCEDURE SP_Report_Coupon_Redeem_Details(
  IN _action int,
  IN _storeid bigint,
  IN _fromdate varchar(30),
  IN _todate varchar(30)
)
BEGIN
  -- the store's placed orders between the dates on which a coupon was redeemed
  SELECT om.Order_Date AS order_Date, om.OrderNo, om.Total_Unit_Price, om.Total_Coupon_Discount, om.Total_Payment_Amount, om.Total_Tax_Amount
    FROM tbl_order_master om
   WHERE om.StoreID = _storeid AND IFNULL(om.Total_Coupon_Discount, 0) > 0
     AND om.ProcessStatus NOT IN ('In Queue', 'Cancelled', 'Not Accept')
     AND DATE(om.Order_Date) BETWEEN DATE(_fromdate) AND DATE(_todate)
   ORDER BY om.Order_Date;
END $$
DELIMITER ;
