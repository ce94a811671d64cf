DROP PROCEDURE IF EXISTS SP_Report_Size_Wise;
DELIMITER $$
CREATE PROCEDURE SP_Report_Size_Wise(
  IN _storeid bigint,
  IN _fromdate varchar(30),
  IN _todate varchar(30)
)
BEGIN
  -- sales of delivered orders per day, category, brand and size
  SELECT DATE_FORMAT(om.Order_Date, '%m/%d/%Y') AS Order_Date, cm.Category_Name, bm.BrandName, SUM(od.Qty) AS totalqty,
           SUM(od.Qty * od.UnitPrice) AS SalesPrice, SUM(od.Discount) AS Discount, SUM(od.Deposit_Amount) AS Deposite,
           SUM(od.Tax_Amount) AS tax, SUM(od.ItemTotalAmount) AS TotalAmount, pm.Size AS size
      FROM tbl_order_detail od
      INNER JOIN tbl_order_master om ON om.OrderNo = od.OrderNo
      LEFT JOIN tbl_category_master cm ON cm.CategoryID = od.CategoryID
      LEFT JOIN tbl_brand_masterr bm ON bm.BrandID = od.BrandID
      LEFT JOIN tbl_product_master pm ON pm.ProductID = od.ProductId
   WHERE om.StoreID = _storeid AND om.ProcessStatus = 'Delivered' AND DATE(om.Order_Date) BETWEEN DATE(_fromdate) AND DATE(_todate)
   GROUP BY DATE(om.Order_Date), od.CategoryID, od.BrandID, pm.Size
   ORDER BY DATE(om.Order_Date), pm.Size, cm.Category_Name, bm.BrandName;
END $$
DELIMITER ;
