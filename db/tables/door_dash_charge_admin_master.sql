CREATE TABLE IF NOT EXISTS door_dash_charge_admin_master (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Door_Dash_First_Miles_Charge decimal(10,2) NULL DEFAULT 0,
  Door_Dash_After_First_miles_charge decimal(10,2) NULL DEFAULT 0,
  Door_Dash_First_Miles_Value decimal(10,2) NULL DEFAULT 0,
  Admin_First_Miles_Charge decimal(10,2) NULL DEFAULT 0,
  Admin_After_First_miles_charge decimal(10,2) NULL DEFAULT 0,
  Admin_First_Miles_value decimal(10,2) NULL DEFAULT 0,
  Delivery_Through_Type varchar(50) NULL,
  Delivery_Through_Type_ID int NULL DEFAULT 0,
  IsActive int NOT NULL DEFAULT 1,
  CreateID int NULL DEFAULT 0,
  CreateDate datetime NULL
) ENGINE=InnoDB;
