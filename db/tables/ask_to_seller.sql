-- Website visitors' questions about a store product (ECommerceAPI.AskToSeller), answered in the store panel.
CREATE TABLE IF NOT EXISTS ask_to_seller (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ProductStoreID bigint NOT NULL DEFAULT 0,
  Email varchar(200) NULL,
  Message varchar(2000) NULL,
  AskQty int NULL DEFAULT 0,
  EntryDate datetime NULL,
  Status int NOT NULL DEFAULT 0,
  Replydate datetime NULL,
  StoreReply varchar(2000) NULL,
  KEY IX_ask_product (ProductStoreID)
) ENGINE=InnoDB;
