-- The platform's database, made afresh: the RBAC tables, RBAC_VIEW, Proc_Sys_Paging and the rows to log on with.
DROP DATABASE IF EXISTS platform;
CREATE DATABASE platform CHARACTER SET utf8mb4;
USE platform;

CREATE TABLE Sys_Role (RolePKey INT PRIMARY KEY, RoleName VARCHAR(50) NOT NULL);
-- UserPassWord holds MD5Encrypt.Encrypt's hash: the upper-case hex MD5 of the password.
CREATE TABLE Sys_User (UserPKey INT PRIMARY KEY, UserName VARCHAR(50) NOT NULL UNIQUE, UserPassWord CHAR(32) NOT NULL, RolePKey INT NOT NULL);
-- A block has ParentKey 0; a page names its block as ParentKey, and its PKey follows its ObjectUrl.
CREATE TABLE Sys_Object (PKey INT PRIMARY KEY, ObjectName VARCHAR(50) NOT NULL, ObjectUrl VARCHAR(200) NOT NULL, ParentKey INT NOT NULL, ObjectIcon VARCHAR(50) NOT NULL, ObjectOrderBy INT NOT NULL);
-- Which role holds which object.
CREATE TABLE Sys_RoleObject (RolePKey INT NOT NULL, PKey INT NOT NULL, PRIMARY KEY (RolePKey, PKey));

CREATE VIEW RBAC_VIEW AS
SELECT UserPKey, UserName, UserPassWord, RolePKey, RoleName, PKey, ObjectName, ObjectUrl, ParentKey, ObjectIcon, ObjectOrderBy
FROM Sys_User JOIN Sys_Role USING (RolePKey) JOIN Sys_RoleObject USING (RolePKey) JOIN Sys_Object USING (PKey);

DELIMITER //
-- One page of Fields from Table (PageIndex counts from 1); Count comes back as the number of pages.
CREATE PROCEDURE Proc_Sys_Paging(IN `Table` VARCHAR(500), IN `Where` VARCHAR(1000), IN PageSize INT, IN PageIndex INT,
    IN Orders VARCHAR(200), OUT `Count` INT, IN Fields VARCHAR(1000))
BEGIN
    DECLARE w VARCHAR(1010) DEFAULT IF(IFNULL(`Where`, '') = '', '', CONCAT(' WHERE ', `Where`));
    SET @size = PageSize, @skip = (PageIndex - 1) * PageSize;
    SET @sql = CONCAT('SELECT CEIL(COUNT(*) / ?) INTO @pages FROM ', `Table`, w);
    PREPARE s FROM @sql;
    EXECUTE s USING @size;
    SET `Count` = @pages;
    SET @sql = CONCAT('SELECT ', Fields, ' FROM ', `Table`, w, IF(IFNULL(Orders, '') = '', '', CONCAT(' ORDER BY ', Orders)), ' LIMIT ? OFFSET ?');
    PREPARE s FROM @sql;
    EXECUTE s USING @size, @skip;
    DEALLOCATE PREPARE s;
END //
DELIMITER ;

INSERT INTO Sys_Role VALUES (1, 'Administrator'), (2, 'Guest');
INSERT INTO Sys_User VALUES (1, 'admin', UPPER(MD5('admin')), 1), (2, 'guest', UPPER(MD5('guest')), 2);
INSERT INTO Sys_Object VALUES
    (1, 'System', '', 0, '', 1),
    (2, 'Users', '~/Platform/User/List', 1, '', 2),
    (3, 'App1 home', '~/App1/Home/Index', 1, '', 3);
INSERT INTO Sys_RoleObject VALUES (1, 1), (1, 2), (1, 3), (2, 1), (2, 3);
