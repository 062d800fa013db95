-- The tables and the four stored procedures that ShoutoutBLL calls. Run once on a new database.
CREATE TABLE BaseComment (
	BaseCommentID int IDENTITY PRIMARY KEY,
	Description varchar(max),
	PostedByID varchar(50),
	PostedByName varchar(100),
	PostedDate datetime NOT NULL DEFAULT GETDATE(),
	LocationID int NOT NULL,
	IsDisplayUserName bit NOT NULL,
	IsVisible bit NOT NULL,
	IPAddress varchar(50)
);
CREATE TABLE ShoutOut (
	ShoutOutID int IDENTITY PRIMARY KEY,
	BaseCommentID int NOT NULL REFERENCES BaseComment,
	ShoutOutToUserAlias varchar(100),
	NotifyToShoutoutUser bit NOT NULL
);
GO
CREATE VIEW ShoutOutView AS
SELECT s.ShoutOutID, s.BaseCommentID, b.Description, b.IsVisible, b.PostedByName, b.PostedDate,
	s.ShoutOutToUserAlias, b.LocationID
FROM ShoutOut s JOIN BaseComment b ON b.BaseCommentID = s.BaseCommentID;
GO
CREATE PROCEDURE GetShoutOutById @shoutoutID int AS
SELECT * FROM ShoutOutView WHERE ShoutOutID = @shoutoutID;
GO
CREATE PROCEDURE GetShoutOuts @LocationID int, @PageIndex int, @PageSize int, @ItemCount int OUTPUT AS
SELECT @ItemCount = COUNT(*) FROM ShoutOutView WHERE LocationID = @LocationID;
SELECT * FROM ShoutOutView WHERE LocationID = @LocationID
ORDER BY PostedDate DESC, ShoutOutID DESC
OFFSET (@PageIndex - 1) * @PageSize ROWS FETCH NEXT @PageSize ROWS ONLY;
GO
CREATE PROCEDURE SaveShoutOut @ShoutoutID int, @Desciption varchar(max), @PostedByID varchar(50),
	@PostedByName varchar(100), @LocationID int, @IsDisplayUserName bit, @IsVisible bit,
	@NotifyToShoutoutUser bit, @ShoutoutToUserAlias varchar(100), @IPAddress varchar(50),
	@BaseCommentID int OUTPUT AS
IF @ShoutoutID = 0
BEGIN
	INSERT BaseComment (Description, PostedByID, PostedByName, LocationID, IsDisplayUserName, IsVisible, IPAddress)
	VALUES (@Desciption, @PostedByID, @PostedByName, @LocationID, @IsDisplayUserName, @IsVisible, @IPAddress);
	SET @BaseCommentID = SCOPE_IDENTITY();
	INSERT ShoutOut (BaseCommentID, ShoutOutToUserAlias, NotifyToShoutoutUser)
	VALUES (@BaseCommentID, @ShoutoutToUserAlias, @NotifyToShoutoutUser);
END
ELSE
BEGIN
	SELECT @BaseCommentID = BaseCommentID FROM ShoutOut WHERE ShoutOutID = @ShoutoutID;
	UPDATE ShoutOut SET ShoutOutToUserAlias = @ShoutoutToUserAlias, NotifyToShoutoutUser = @NotifyToShoutoutUser
	WHERE ShoutOutID = @ShoutoutID;
	UPDATE BaseComment SET Description = @Desciption, PostedByName = @PostedByName,
		IsDisplayUserName = @IsDisplayUserName, IsVisible = @IsVisible
	WHERE BaseCommentID = @BaseCommentID;
END
GO
CREATE PROCEDURE DeleteShoutOut @ShoutoutID int AS
DECLARE @BaseCommentID int = (SELECT BaseCommentID FROM ShoutOut WHERE ShoutOutID = @ShoutoutID);
DELETE ShoutOut WHERE ShoutOutID = @ShoutoutID;
DELETE BaseComment WHERE BaseCommentID = @BaseCommentID;
GO
