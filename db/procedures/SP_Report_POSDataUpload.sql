DROP PROCEDURE IF EXISTS SP_Report_POSDataUpload;
DELIMITER $$
CREATE PROCEDURE SP_Report_POSDataUpload(
  IN stDate varchar(20),
  IN StoreId bigint
)
BEGIN
  -- Per store (one store when StoreId > 0): whether its POS uploaded inventory on the day, and how often.
  SELECT s.POSID AS Posid, s.StoreName, MAX(u.`DateTime`) AS UploadDate,
         IF(COUNT(u.ID) > 0, 'Yes', 'No') AS IsUploaded, COUNT(u.ID) AS NumberUploaded
    FROM tbl_storemaster s
    LEFT JOIN tbl_inventor_upate_detail u ON u.StoreID = s.StoreID AND DATE(u.`DateTime`) = DATE(stDate)
   WHERE s.Status = 1 AND (StoreId = 0 OR s.StoreID = StoreId)
   GROUP BY s.StoreID, s.POSID, s.StoreName
   ORDER BY s.StoreName;
END $$
DELIMITER ;
