DROP PROCEDURE IF EXISTS SP_APP_DeliveryboyDetails;
DELIMITER $$
CREATE PROCEDURE SP_APP_DeliveryboyDetails(IN _dlboyid varchar(50))
BEGIN
  -- the delivery boy's profile as the app shows it
  SELECT d.DeliveryBoyID, d.StoreID, d.FirstName, d.LastName, d.Address, d.State, d.City, d.PhoneNo, d.Email_address,
         d.ProfileImagePath, d.KYCImagePath, d.Latitude, d.Longititude,
         IFNULL(d.Total_Rating, 0) AS Total_Rating, IFNULL(d.No_Of_Rating, 0) AS No_Of_Rating
    FROM tbl_deliveryboy_detail d
   WHERE d.DeliveryBoyID = CAST(IFNULL(NULLIF(_dlboyid, ''), '0') AS UNSIGNED);
END $$
DELIMITER ;
