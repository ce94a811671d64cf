CREATE TABLE IF NOT EXISTS user_rights (
  Id int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MenuId int NOT NULL,
  MenuName varchar(100) NOT NULL,
  UserId varchar(2000) NOT NULL DEFAULT '',
  StoreAdmin varchar(2000) NOT NULL DEFAULT '',
  Type varchar(20) NOT NULL,
  ParentId int NOT NULL DEFAULT 0,
  `Rank` int NOT NULL DEFAULT 0,
  URL varchar(200) NULL,
  Icon varchar(100) NULL,
  IsActive tinyint(1) NOT NULL DEFAULT 1
) ENGINE=InnoDB;
