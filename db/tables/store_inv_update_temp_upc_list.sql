-- UPCs a POS client uploaded in one upload run (slot); the last lot zeroes the store's items not in the list.
CREATE TABLE IF NOT EXISTS store_inv_update_temp_upc_list (
  ID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  storeid int NOT NULL DEFAULT 0,
  SlotNumber varchar(50) NULL,
  upc_code varchar(100) NULL,
  KEY IX_temp_upc_store_slot (storeid, SlotNumber)
) ENGINE=InnoDB;
