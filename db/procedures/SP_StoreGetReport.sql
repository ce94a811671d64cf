DROP PROCEDURE IF EXISTS SP_StoreGetReport;
DELIMITER $$
CREATE PROCEDURE SP_StoreGetReport(
  IN _action int,
  IN _storeID bigint,
  IN _frmdate varchar(30),
  IN _todate varchar(30),
  IN _cid decimal(18,0),
  IN _bid decimal(18,0),
  IN _orderno varchar(50)
)
BEGIN
  -- 1: items sold (delivered orders) between the dates; 2: the same for one category and brand
  IF _action = 1 OR _action = 2 THEN
    SELECT cm.Category_Name, bm.BrandName, IFNULL(NULLIF(od.Product_Name, ''), pm.Product_Name) AS Product_Name,
           SUM(od.Qty) AS totalqty, SUM(od.Qty * od.UnitPrice) AS SalesPrice, SUM(od.Discount) AS Discount,
           SUM(od.Deposit_Amount) AS Deposite, SUM(od.ItemTotalAmount) AS TotalAmount, SUM(od.Tax_Amount) AS tax
      FROM tbl_order_detail od
      INNER JOIN tbl_order_master om ON om.OrderNo = od.OrderNo
      LEFT JOIN tbl_product_master pm ON pm.ProductID = od.ProductId
      LEFT JOIN tbl_category_master cm ON cm.CategoryID = od.CategoryID
      LEFT JOIN tbl_brand_masterr bm ON bm.BrandID = od.BrandID
     WHERE om.StoreID = _storeID AND om.ProcessStatus = 'Delivered'
       AND DATE(om.Order_Date) BETWEEN DATE(_frmdate) AND DATE(_todate)
       AND (_action = 1 OR (od.CategoryID = _cid AND od.BrandID = _bid))
     GROUP BY od.CategoryID, od.BrandID, od.ProductId
     ORDER BY 1, 2, 3;

  -- 3: sales per day (delivered orders)
  ELSEIF _action = 3 THEN
    SELECT DATE_FORMAT(om.Order_Date, '%m/%d/%Y') AS Order_Date,
           SUM((SELECT SUM(od.Qty) FROM tbl_order_detail od WHERE od.OrderNo = om.OrderNo)) AS totalqty,
           SUM(om.Total_Unit_Price) AS SalesPrice, SUM(om.Total_Discount) AS Discount, SUM(om.Total_Deposit_Amount) AS Deposite,
           SUM(om.Total_Coupon_Discount) AS CouponRedeem, SUM(om.Total_Payment_Amount) AS TotalAmount, SUM(om.Total_Tax_Amount) AS tax,
           SUM(om.Total_Delivery_Charge) AS Deliverycharge, SUM(om.Order_Tip_Amount) AS Tip_Amount
      FROM tbl_order_master om
     WHERE om.StoreID = _storeID AND om.ProcessStatus = 'Delivered'
       AND DATE(om.Order_Date) BETWEEN DATE(_frmdate) AND DATE(_todate)
     GROUP BY DATE(om.Order_Date), DATE_FORMAT(om.Order_Date, '%m/%d/%Y')
     ORDER BY DATE(om.Order_Date);

  -- 4: orders cancelled by the customer, then orders rejected by the store (with the reason), between the dates
  ELSEIF _action = 4 THEN
    SELECT c.First_Name, c.Email, c.Phone, om.Order_Date,
           (SELECT SUM(od.Qty) FROM tbl_order_detail od WHERE od.OrderNo = om.OrderNo) AS totalqty,
           om.Total_Unit_Price AS SalesPrice, om.Total_Discount AS Discount, om.Total_Deposit_Amount AS Deposite,
           om.Total_Coupon_Discount AS CouponRedeem, om.Total_Payment_Amount AS TotalAmount, om.OrderNo, om.Total_Tax_Amount AS tax
      FROM tbl_order_master om LEFT JOIN tbl_customer_master c ON c.CustomerID = om.CustomerID
     WHERE om.StoreID = _storeID AND om.ProcessStatus = 'Cancelled'
       AND DATE(om.Order_Date) BETWEEN DATE(_frmdate) AND DATE(_todate)
     ORDER BY om.Order_Date;
    SELECT c.First_Name, c.Email, c.Phone,
           (SELECT h.RejectReason FROM tbl_order_history_details h WHERE h.OrderNo = om.OrderNo AND h.Process_Status = 'Not Accept'
             ORDER BY h.HistoryID DESC LIMIT 1) AS RejectReason,
           om.Order_Date, (SELECT SUM(od.Qty) FROM tbl_order_detail od WHERE od.OrderNo = om.OrderNo) AS totalqty,
           om.Total_Unit_Price AS SalesPrice, om.Total_Discount AS Discount, om.Total_Deposit_Amount AS Deposite,
           om.Total_Coupon_Discount AS CouponRedeem, om.Total_Payment_Amount AS TotalAmount, om.OrderNo, om.Total_Tax_Amount AS tax
      FROM tbl_order_master om LEFT JOIN tbl_customer_master c ON c.CustomerID = om.CustomerID
     WHERE om.StoreID = _storeID AND om.ProcessStatus = 'Not Accept'
       AND DATE(om.Order_Date) BETWEEN DATE(_frmdate) AND DATE(_todate)
     ORDER BY om.Order_Date;

  -- 5: items of one of the store's orders
  ELSEIF _action = 5 THEN
    SELECT IFNULL(NULLIF(od.Product_Name, ''), pm.Product_Name) AS Product_Name, od.Qty, od.UnitPrice, od.Discount, od.Deposit_Amount, od.ItemTotalAmount
      FROM tbl_order_detail od
      INNER JOIN tbl_order_master om ON om.OrderNo = od.OrderNo
      LEFT JOIN tbl_product_master pm ON pm.ProductID = od.ProductId
     WHERE om.StoreID = _storeID AND od.OrderNo = CAST(IFNULL(NULLIF(_orderno, ''), '0') AS UNSIGNED)
     ORDER BY od.OrderDetailID;
  END IF;
END $$
DELIMITER ;
