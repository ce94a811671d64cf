DROP PROCEDURE IF EXISTS SP_Report_Brand_Wise;
DELIMITER $$
CREATE PROCEDURE SP_Report_Brand_Wise(
  IN _action int,
  IN _storeid bigint,
  IN _brandid varchar(20),
  IN _fromdate varchar(30),
  IN _todate varchar(30)
)
BEGIN
  -- sales of delivered orders per day and brand: 1 all brands, 2 one brand
  SELECT DATE_FORMAT(om.Order_Date, '%m/%d/%Y') AS Order_Date, cm.Category_Name, bm.BrandName, SUM(od.Qty) AS totalqty,
           SUM(od.Qty * od.UnitPrice) AS SalesPrice, SUM(od.Discount) AS Discount, SUM(od.Deposit_Amount) AS Deposite,
           SUM(od.Tax_Amount) AS tax, SUM(od.ItemTotalAmount) AS TotalAmount
      FROM tbl_order_detail od
      INNER JOIN tbl_order_master om ON om.OrderNo = od.OrderNo
      LEFT JOIN tbl_category_master cm ON cm.CategoryID = od.CategoryID
      LEFT JOIN tbl_brand_masterr bm ON bm.BrandID = od.BrandID
   WHERE om.StoreID = _storeid AND om.ProcessStatus = 'Delivered' AND DATE(om.Order_Date) BETWEEN DATE(_fromdate) AND DATE(_todate)
     AND (_action = 1 OR od.BrandID = CAST(IFNULL(NULLIF(_brandid, ''), '0') AS UNSIGNED))
   GROUP BY DATE(om.Order_Date), od.CategoryID, od.BrandID
   ORDER BY DATE(om.Order_Date), bm.BrandName, cm.Category_Name;
END $$
DELIMITER ;
