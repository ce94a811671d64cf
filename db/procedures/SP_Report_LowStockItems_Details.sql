DROP PROCEDURE IF EXISTS SP_Report_LowStockItems_Details;
DELIMITER $$
CREATE PROCEDURE SP_Report_LowStockItems_Details(
  IN _storeid bigint
)
BEGIN
  -- the store's active items with 5 or fewer in stock, fewest first
  SELECT pm.Product_Name, ps.Upc_Code, IFNULL(NULLIF(ps.Size, ''), pm.Size) AS Size, ps.Item_Qty
    FROM tbl_product_store_master ps
    LEFT JOIN tbl_product_master pm ON pm.ProductID = ps.ProductID
   WHERE ps.StoreID = _storeid AND ps.Status = 1 AND IFNULL(ps.Item_Qty, 0) <= 5
   ORDER BY ps.Item_Qty, pm.Product_Name;
END $$
DELIMITER ;
