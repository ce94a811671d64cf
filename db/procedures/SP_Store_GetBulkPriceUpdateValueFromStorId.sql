DROP PROCEDURE IF EXISTS SP_Store_GetBulkPriceUpdateValueFromStorId;
DELIMITER $$
CREATE PROCEDURE SP_Store_GetBulkPriceUpdateValueFromStorId(
  IN storeId varchar(50),
  IN posID varchar(50)
)
BEGIN
  -- the store's active bulk-price rule
  SELECT bp.OprationType, bp.PercentageType, bp.`Type`, bp.PriceValue, bp.Endwithvalue
    FROM tbl_bulk_price_update_setting bp
   WHERE bp.StoreID = CAST(IFNULL(NULLIF(storeId, ''), '0') AS SIGNED) AND bp.IsActive = 1
   ORDER BY bp.ID DESC
   LIMIT 1;
END $$
DELIMITER ;
