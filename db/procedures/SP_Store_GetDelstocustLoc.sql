DROP PROCEDURE IF EXISTS SP_Store_GetDelstocustLoc;
DELIMITER $$
CREATE PROCEDURE SP_Store_GetDelstocustLoc(
  IN _ordernumber varchar(50)
)
BEGIN
  -- where the delivery boy of an order is: with the customer's drop-off point once he has picked the order up,
  -- else (second set) with the store he picks it up from
  SELECT db.FirstName, db.LastName, db.Latitude, db.Longititude, db.DeliveryBoyID, om.Latitude AS custlat, om.Longitude AS custlong
    FROM tbl_order_master om
    INNER JOIN tbl_deliveryboy_detail db ON db.DeliveryBoyID = om.DelivaryboyID
   WHERE om.OrderNo = CAST(IFNULL(NULLIF(_ordernumber, ''), '0') AS UNSIGNED) AND om.ProcessStatus = 'Dispatched';
  SELECT db.FirstName, db.LastName, db.Latitude, db.Longititude, db.DeliveryBoyID, s.Latitude AS stolat, s.Longititude AS stolong
    FROM tbl_order_master om
    INNER JOIN tbl_deliveryboy_detail db ON db.DeliveryBoyID = om.DelivaryboyID
    LEFT JOIN tbl_storemaster s ON s.StoreID = om.StoreID
   WHERE om.OrderNo = CAST(IFNULL(NULLIF(_ordernumber, ''), '0') AS UNSIGNED);
END $$
DELIMITER ;
