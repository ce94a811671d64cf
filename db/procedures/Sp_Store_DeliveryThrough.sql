DROP PROCEDURE IF EXISTS Sp_Store_DeliveryThrough;
DELIMITER $$
CREATE PROCEDURE Sp_Store_DeliveryThrough(
  IN Action int,
  IN Storeid varchar(20),
  IN DeliveryThroughType varchar(50),
  IN DeliveryThroughId varchar(20),
  IN Id varchar(20)
)
BEGIN
  -- 1 insert, 2 update, 3 delete, 4 list all stores' rows, 6 delivery-through types, 7 one store + type
  IF Action = 1 THEN
    INSERT INTO tbl_store_delivery_through_master (StoreID, Delivery_Through_Type_ID, Delivery_Through_Type)
    VALUES (Storeid, DeliveryThroughId, DeliveryThroughType);
  ELSEIF Action = 2 THEN
    UPDATE tbl_store_delivery_through_master d
       SET d.StoreID = Storeid, d.Delivery_Through_Type_ID = DeliveryThroughId, d.Delivery_Through_Type = DeliveryThroughType
     WHERE d.ID = Id;
  ELSEIF Action = 3 THEN
    DELETE d FROM tbl_store_delivery_through_master d WHERE d.ID = Id;
  ELSEIF Action = 4 THEN
    SELECT d.ID, d.StoreID, s.StoreName, d.Delivery_Through_Type_ID, d.Delivery_Through_Type
      FROM tbl_store_delivery_through_master d
      LEFT JOIN tbl_storemaster s ON s.StoreID = d.StoreID
     ORDER BY s.StoreName;
  ELSEIF Action = 6 THEN
    SELECT t.ID, t.Delivery_Through_Type FROM tbl_delivery_through_type_master t ORDER BY t.ID;
  ELSEIF Action = 7 THEN
    SELECT d.ID, d.StoreID, s.StoreName, d.Delivery_Through_Type_ID, d.Delivery_Through_Type
      FROM tbl_store_delivery_through_master d
      LEFT JOIN tbl_storemaster s ON s.StoreID = d.StoreID
     WHERE d.StoreID = Storeid;
  END IF;
END $$
DELIMITER ;
