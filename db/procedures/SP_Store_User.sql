DROP PROCEDURE IF EXISTS SP_Store_User;
DELIMITER $$
CREATE PROCEDURE SP_Store_User(
  IN _action int,
  IN _storeID bigint,
  IN _UserType varchar(50),
  IN _FirstName varchar(100),
  IN _LastName varchar(100),
  IN _PhoneNo varchar(30),
  IN _Address varchar(500),
  IN _City varchar(100),
  IN _State varchar(20),
  IN _EmailID varchar(150),
  IN _Password varchar(100),
  IN _ProfileImagePath varchar(500),
  IN _CreateDate datetime,
  IN _UserID bigint
)
BEGIN
  -- 1 the store's users of a type, 2 activate, 3 deactivate, 4 update a user, 5 add a user,
  -- 6 one user, 7 update own profile, 8 set password, 9 the store's profile
  IF _action = 1 THEN
    SELECT u.UserID, u.StoreID, u.FirstName, u.LastName, u.Address, u.City, u.StateID, u.EmailID, u.Password, u.CreateDate,
           u.PhoneNo, u.Status, u.ProfileImagePath
      FROM tbl_user_master u WHERE u.StoreID = _storeID AND u.UserType = _UserType ORDER BY u.UserID;
  ELSEIF _action = 2 THEN
    UPDATE tbl_user_master SET Status = 1 WHERE UserID = _UserID AND StoreID = _storeID;
  ELSEIF _action = 3 THEN
    UPDATE tbl_user_master SET Status = 0 WHERE UserID = _UserID AND StoreID = _storeID;
  ELSEIF _action = 4 THEN
    UPDATE tbl_user_master
       SET FirstName = _FirstName, LastName = _LastName, PhoneNo = _PhoneNo, Address = _Address, City = _City,
           StateID = NULLIF(_State, ''), EmailID = _EmailID, Password = COALESCE(NULLIF(_Password, ''), Password),
           ProfileImagePath = COALESCE(NULLIF(_ProfileImagePath, ''), ProfileImagePath)
     WHERE UserID = _UserID AND StoreID = _storeID;
  ELSEIF _action = 5 THEN
    INSERT INTO tbl_user_master (StoreID, UserType, FirstName, LastName, PhoneNo, Address, City, StateID, EmailID, Password,
                                 ProfileImagePath, Status, IsAdmin, IsSuperAdmin, CreateDate)
      SELECT _storeID, _UserType, _FirstName, _LastName, _PhoneNo, _Address, _City, NULLIF(_State, ''), _EmailID, _Password,
             _ProfileImagePath, 1, 0, 0, _CreateDate FROM DUAL
       WHERE NOT EXISTS (SELECT 1 FROM tbl_user_master x WHERE x.EmailID = _EmailID);
  ELSEIF _action = 6 THEN
    SELECT u.UserID, u.FirstName, u.LastName, u.Address, u.City, u.EmailID, u.PhoneNo, u.StateID, u.Password
      FROM tbl_user_master u WHERE u.UserID = _UserID;
  ELSEIF _action = 7 THEN
    UPDATE tbl_user_master
       SET FirstName = _FirstName, LastName = _LastName, PhoneNo = _PhoneNo, Address = _Address, City = _City,
           StateID = COALESCE(NULLIF(_State, ''), StateID), EmailID = _EmailID
     WHERE UserID = _UserID;
  ELSEIF _action = 8 THEN
    UPDATE tbl_user_master SET Password = _Password WHERE UserID = _UserID;
  ELSEIF _action = 9 THEN
    SELECT s.StoreName, s.Address1, s.Address2, s.City, s.stateid AS StateID, s.ZipCode, s.Latitude, s.Longititude,
           s.EmailId AS EmailID, s.MobileNumber
      FROM tbl_storemaster s WHERE s.StoreID = _storeID;
  END IF;
END $$
DELIMITER ;
