-- Offer templates a store picks from when it creates an offer (Get_Offer_Details action 3); the offer keeps the template's name.
CREATE TABLE IF NOT EXISTS tbl_offer_template_master (
  TemplteID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Template_Name varchar(200) NOT NULL,
  Status int NOT NULL DEFAULT 1
) ENGINE=InnoDB;
