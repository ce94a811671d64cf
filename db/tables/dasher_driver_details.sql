CREATE TABLE IF NOT EXISTS dasher_driver_details (
  DasherDetailID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  orderno bigint NOT NULL,
  id varchar(50) NULL,
  first_name varchar(100) NULL,
  last_name varchar(100) NULL,
  phone_number varchar(30) NULL,
  dasher_phone_number_for_customer varchar(30) NULL,
  profile_image_url varchar(1000) NULL,
  lat decimal(12,8) NULL,
  lng decimal(12,8) NULL,
  vehicle_color varchar(50) NULL,
  vehicle_license_plate_number varchar(50) NULL,
  vehicle_model varchar(100) NULL,
  vehicle_make varchar(100) NULL,
  Entry_Date datetime NULL,
  KEY IX_dasher_orderno (orderno)
) ENGINE=InnoDB;
