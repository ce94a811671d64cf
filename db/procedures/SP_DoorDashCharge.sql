DROP PROCEDURE IF EXISTS SP_DoorDashCharge;
DELIMITER $$
CREATE PROCEDURE SP_DoorDashCharge(
  IN Action int,
  IN firstMileCharge decimal(10,2),
  IN afterFirstMileCharge decimal(10,2),
  IN firstMile decimal(10,2),
  IN adminFirstMileCharge decimal(10,2),
  IN adminAfterFirstMileCharge decimal(10,2),
  IN adminFirstMile decimal(10,2),
  IN deliveryThrough varchar(50),
  IN deliveryThroughId varchar(20),
  IN createId varchar(20)
)
BEGIN
  -- 1 insert, 2 charge of one delivery-through type, 3 all charges
  IF Action = 1 THEN
    INSERT INTO door_dash_charge_admin_master (Door_Dash_First_Miles_Charge, Door_Dash_After_First_miles_charge, Door_Dash_First_Miles_Value,
           Admin_First_Miles_Charge, Admin_After_First_miles_charge, Admin_First_Miles_value, Delivery_Through_Type, Delivery_Through_Type_ID,
           IsActive, CreateID, CreateDate)
    VALUES (firstMileCharge, afterFirstMileCharge, firstMile, adminFirstMileCharge, adminAfterFirstMileCharge, adminFirstMile,
            deliveryThrough, deliveryThroughId, 1, createId, NOW());
  ELSEIF Action = 2 THEN
    SELECT * FROM door_dash_charge_admin_master WHERE Delivery_Through_Type_ID = deliveryThroughId AND IsActive = 1;
  ELSEIF Action = 3 THEN
    SELECT * FROM door_dash_charge_admin_master ORDER BY ID;
  END IF;
END $$
DELIMITER ;
