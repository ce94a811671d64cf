CREATE TABLE IF NOT EXISTS tbl_payment_term_master (
  PaymentTermID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PaymentTermText varchar(200) NOT NULL
) ENGINE=InnoDB;
