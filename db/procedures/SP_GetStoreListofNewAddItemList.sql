DROP PROCEDURE IF EXISTS SP_GetStoreListofNewAddItemList;
DELIMITER $$
CREATE PROCEDURE SP_GetStoreListofNewAddItemList()
BEGIN
  -- stores with items they added that are still waiting for the catalogue
  SELECT n.StoreID, COUNT(*) AS TotalItemCount, s.StoreName
    FROM tbl_product_master_newitems n
    LEFT JOIN tbl_storemaster s ON s.StoreID = n.StoreID
   WHERE n.Status = 1
   GROUP BY n.StoreID, s.StoreName
   ORDER BY s.StoreName;
END $$
DELIMITER ;
