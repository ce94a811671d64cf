CREATE TABLE IF NOT EXISTS recipe_master (
  RecipesID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  RecipesTitle varchar(500) NULL,
  Ingredients text NULL,
  Instrucation text NULL,
  Image_Name varchar(500) NULL,
  CategoyID int NULL DEFAULT 0,
  Create_Date datetime NULL,
  IsActive tinyint NOT NULL DEFAULT 1
) ENGINE=InnoDB;
