DROP PROCEDURE IF EXISTS SP_MrchGetReport;
DELIMITER $$
CREATE PROCEDURE SP_MrchGetReport(
  IN _action int, IN _storeID varchar(50), IN _frmdate varchar(50), IN _todate varchar(50),
  IN _cid int, IN _bid int, IN _orderno varchar(50), IN _ofsetValue int
)
BEGIN
  -- the merchant app's sales report over delivered orders between the dates (20 rows a page, + the count):
  -- 4 per order with its customer, 6 rejected orders with the reason, 3 per day,
  -- 1 per product, 2 per product of a category (and brand when given)
  DECLARE _store bigint DEFAULT CAST(IFNULL(NULLIF(_storeID, ''), '0') AS UNSIGNED);
  DECLARE _from datetime DEFAULT IFNULL(STR_TO_DATE(NULLIF(_frmdate, ''), '%Y-%m-%d %H:%i:%s'), '1000-01-01');
  DECLARE _to datetime DEFAULT IFNULL(STR_TO_DATE(NULLIF(_todate, ''), '%Y-%m-%d %H:%i:%s'), '9999-12-31');
  IF TIME(_to) = '00:00:00' THEN SET _to = _to + INTERVAL 1 DAY - INTERVAL 1 SECOND; END IF;
  DROP TEMPORARY TABLE IF EXISTS tmp_mrch_report;
  IF _action IN (4, 6) THEN
    CREATE TEMPORARY TABLE tmp_mrch_report AS
      SELECT c.First_Name, c.Email, c.Phone,
             (SELECT h.RejectReason FROM tbl_order_history_details h WHERE h.OrderNo = om.OrderNo AND h.Process_Status = 'Not Accept'
               ORDER BY h.HistoryID DESC LIMIT 1) AS RejectReason,
             om.Order_Date, (SELECT IFNULL(SUM(od.Qty), 0) FROM tbl_order_detail od WHERE od.OrderNo = om.OrderNo) AS totalqty,
             om.Total_Unit_Price AS SalesPrice, om.Total_Discount AS Discount, om.Total_Deposit_Amount AS Deposite,
             om.Total_Coupon_Discount AS CouponRedeem, om.Total_Payment_Amount AS TotalAmount, om.OrderNo, om.Total_Tax_Amount AS tax
        FROM tbl_order_master om
        LEFT JOIN tbl_customer_master c ON c.CustomerID = om.CustomerID
       WHERE om.StoreID = _store AND om.Order_Date BETWEEN _from AND _to
         AND om.ProcessStatus = IF(_action = 4, 'Delivered', 'Not Accept');
    SELECT * FROM tmp_mrch_report ORDER BY Order_Date DESC, OrderNo DESC LIMIT 20 OFFSET _ofsetValue;
  ELSEIF _action = 3 THEN
    CREATE TEMPORARY TABLE tmp_mrch_report AS
      SELECT DATE(om.Order_Date) AS Order_Date,
             SUM((SELECT IFNULL(SUM(od.Qty), 0) FROM tbl_order_detail od WHERE od.OrderNo = om.OrderNo)) AS totalqty,
             SUM(om.Total_Unit_Price) AS SalesPrice, SUM(om.Total_Discount) AS Discount, SUM(om.Total_Deposit_Amount) AS Deposite,
             SUM(om.Total_Coupon_Discount) AS CouponRedeem, SUM(om.Total_Payment_Amount) AS TotalAmount,
             SUM(om.Total_Tax_Amount) AS tax, SUM(om.Total_Delivery_Charge) AS Deliverycharge, SUM(om.Order_Tip_Amount) AS Tip_Amount
        FROM tbl_order_master om
       WHERE om.StoreID = _store AND om.Order_Date BETWEEN _from AND _to AND om.ProcessStatus = 'Delivered'
       GROUP BY DATE(om.Order_Date);
    SELECT * FROM tmp_mrch_report ORDER BY Order_Date DESC LIMIT 20 OFFSET _ofsetValue;
  ELSE
    CREATE TEMPORARY TABLE tmp_mrch_report AS
      SELECT cm.Category_Name, bm.BrandName, od.Product_Name, SUM(od.Qty) AS totalqty, SUM(od.UnitPrice * od.Qty) AS SalesPrice,
             SUM(od.Discount) AS Discount, SUM(od.Deposit_Amount) AS Deposite,
             SUM(od.UnitPrice * od.Qty + od.Tax_Amount + od.Deposit_Amount - od.Discount) AS TotalAmount, SUM(od.Tax_Amount) AS tax
        FROM tbl_order_master om
        JOIN tbl_order_detail od ON od.OrderNo = om.OrderNo
        LEFT JOIN tbl_category_master cm ON cm.CategoryID = od.CategoryID
        LEFT JOIN tbl_brand_masterr bm ON bm.BrandID = od.BrandID
       WHERE om.StoreID = _store AND om.Order_Date BETWEEN _from AND _to AND om.ProcessStatus = 'Delivered'
         AND (_action = 1 OR (od.CategoryID = IFNULL(_cid, 0) AND (IFNULL(_bid, 0) = 0 OR od.BrandID = _bid)))
       GROUP BY cm.Category_Name, bm.BrandName, od.Product_Name;
    SELECT * FROM tmp_mrch_report ORDER BY totalqty DESC, Product_Name LIMIT 20 OFFSET _ofsetValue;
  END IF;
  SELECT COUNT(*) AS _totalCount FROM tmp_mrch_report;
  DROP TEMPORARY TABLE IF EXISTS tmp_mrch_report;
END $$
DELIMITER ;
