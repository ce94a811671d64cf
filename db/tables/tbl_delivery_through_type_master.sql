CREATE TABLE IF NOT EXISTS tbl_delivery_through_type_master (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Delivery_Through_Type varchar(50) NOT NULL
) ENGINE=InnoDB;
