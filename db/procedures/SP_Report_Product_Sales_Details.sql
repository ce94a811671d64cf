DROP PROCEDURE IF EXISTS SP_Report_Product_Sales_Details;
DELIMITER $$
CREATE PROCEDURE SP_Report_Product_Sales_Details(
  IN _storeid bigint,
  IN _fromdate varchar(30),
  IN _todate varchar(30)
)
BEGIN
  -- each item sold in delivered orders between the dates, with the quantity and its price
  SELECT bm.BrandName, cm.Category_Name AS category_name, IFNULL(NULLIF(MAX(od.Product_Name), ''), MAX(pm.Product_Name)) AS Product_Name,
         od.UnitPrice, pm.Size AS size, SUM(od.Qty) AS qty
      FROM tbl_order_detail od
      INNER JOIN tbl_order_master om ON om.OrderNo = od.OrderNo
      LEFT JOIN tbl_category_master cm ON cm.CategoryID = od.CategoryID
      LEFT JOIN tbl_brand_masterr bm ON bm.BrandID = od.BrandID
      LEFT JOIN tbl_product_master pm ON pm.ProductID = od.ProductId
   WHERE om.StoreID = _storeid AND om.ProcessStatus = 'Delivered' AND DATE(om.Order_Date) BETWEEN DATE(_fromdate) AND DATE(_todate)
   GROUP BY od.ProductId, od.UnitPrice, od.CategoryID, od.BrandID
   ORDER BY cm.Category_Name, bm.BrandName, Product_Name;
END $$
DELIMITER ;
