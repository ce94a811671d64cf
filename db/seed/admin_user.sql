-- The first admin login of a fresh install; change its password after the first login.
INSERT INTO tbl_user_master (UserID, StoreID, UserType, FirstName, LastName, EmailID, Password, Status, IsAdmin, IsSuperAdmin, CreateDate)
SELECT 1, 0, 'ADMIN', 'Admin', 'Allarel', 'admin@allarel.local', 'admin123', 1, 1, 1, CURDATE()
WHERE NOT EXISTS (SELECT 1 FROM tbl_user_master WHERE UserID = 1);
