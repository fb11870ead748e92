CREATE TABLE dbo.SnippetGroup (
	SnippetGroupId int NOT NULL IDENTITY PRIMARY KEY,
	SnippetGroupTitle varchar(400) NOT NULL,
	SnippetGroupModifiedDate datetime NOT NULL,
	SnippetGroupCreationDate datetime NOT NULL
);
CREATE TABLE dbo.Snippet (
	SnippetId int NOT NULL IDENTITY PRIMARY KEY,
	SnippetGroupId int NOT NULL REFERENCES SnippetGroup
);
