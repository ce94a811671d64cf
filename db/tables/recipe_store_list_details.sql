CREATE TABLE IF NOT EXISTS recipe_store_list_details (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  RecipeID int NOT NULL DEFAULT 0,
  storeid int NOT NULL DEFAULT 0,
  KEY IX_recipe_store (storeid, RecipeID)
) ENGINE=InnoDB;
