DROP PROCEDURE IF EXISTS Sp_Admin_Update_Admin_User;
DELIMITER $$
CREATE PROCEDURE Sp_Admin_Update_Admin_User(
  IN _action int,
  IN _firstName varchar(100),
  IN _lastName varchar(100),
  IN _address varchar(500),
  IN _city varchar(100),
  IN _stateID varchar(20),
  IN _emailid varchar(150),
  IN _mobile varchar(30),
  IN _userID varchar(20),
  IN _password varchar(100),
  IN _ProfileImagePath varchar(500),
  IN _UserType varchar(50)
)
BEGIN
  -- 2 create, 3 update with image, 4 update without image, 5 deactivate, 6 activate, 7 list, 8 e-mail/phone check
  IF _action = 2 THEN
    INSERT INTO tbl_user_master (StoreID, UserType, FirstName, LastName, EmailID, Password, PhoneNo, Address, City, StateID,
                                 ProfileImagePath, Status, IsAdmin, IsSuperAdmin, CreateDate)
    VALUES (0, _UserType, _firstName, _lastName, _emailid, _password, _mobile, _address, _city, NULLIF(_stateID, ''),
            _ProfileImagePath, 1, 1, 0, CURDATE());
  ELSEIF _action = 3 OR _action = 4 THEN
    UPDATE tbl_user_master
       SET FirstName = _firstName, LastName = _lastName, Address = _address, City = _city, StateID = NULLIF(_stateID, ''),
           EmailID = _emailid, PhoneNo = _mobile, Password = IFNULL(NULLIF(_password, ''), Password),
           ProfileImagePath = IF(_action = 3, _ProfileImagePath, ProfileImagePath)
     WHERE UserID = _userID;
  ELSEIF _action = 5 THEN
    UPDATE tbl_user_master SET Status = 0 WHERE UserID = _userID;
  ELSEIF _action = 6 THEN
    UPDATE tbl_user_master SET Status = 1 WHERE UserID = _userID;
  ELSEIF _action = 7 THEN
    SELECT u.UserID, u.StoreID, u.FirstName, u.LastName, u.Address, u.City, u.StateID, s.Name, u.EmailID, u.Password,
           u.CreateDate, u.PhoneNo, u.Status, u.ProfileImagePath
      FROM tbl_user_master u
      LEFT JOIN tbl_state_master s ON s.ID = u.StateID
     WHERE u.UserType = _UserType
     ORDER BY u.UserID DESC;
  ELSEIF _action = 8 THEN
    SELECT CASE WHEN EXISTS (SELECT 1 FROM tbl_user_master WHERE EmailID = _emailid) THEN 1
                WHEN IFNULL(_mobile, '') <> '' AND EXISTS (SELECT 1 FROM tbl_user_master WHERE PhoneNo = _mobile) THEN 2
                ELSE 3 END AS returnval;
  END IF;
END $$
DELIMITER ;
