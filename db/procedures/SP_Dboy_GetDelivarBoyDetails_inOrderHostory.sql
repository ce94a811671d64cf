DROP PROCEDURE IF EXISTS SP_Dboy_GetDelivarBoyDetails_inOrderHostory;
DELIMITER $$
CREATE PROCEDURE SP_Dboy_GetDelivarBoyDetails_inOrderHostory(
  IN _deliveryBoyID varchar(50)
)
BEGIN
  -- the delivery boy of an order, as shown with the order
  SELECT db.DeliveryBoyID, db.FirstName, db.LastName, db.Address, db.State, db.City, db.Email_address, db.PhoneNo,
         db.Latitude, db.Longititude, db.ProfileImagePath, IFNULL(db.Total_Rating, 0) AS Total_Rating, IFNULL(db.No_Of_Rating, 0) AS No_Of_Rating
    FROM tbl_deliveryboy_detail db
   WHERE db.DeliveryBoyID = CAST(IFNULL(NULLIF(_deliveryBoyID, ''), '0') AS UNSIGNED);
END $$
DELIMITER ;
