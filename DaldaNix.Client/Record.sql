-- 本地记录：保存的登录帐号与消息记录。新库(Record.db)执行本脚本，登录后复制为 <UserID>\Record.mdb
CREATE TABLE LoginInfo (
    UserID TEXT PRIMARY KEY,
    Password TEXT,
    IsSavePassword INTEGER,
    IsAutoLogin INTEGER,
    ShowType INTEGER,
    HeadID INTEGER,
    IsCustomHead INTEGER,
    UserName TEXT
);
CREATE TABLE Msg (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    MsgType INTEGER,
    FromID INTEGER,
    ToID INTEGER,
    IsRead INTEGER,
    DateTime TEXT,
    Content TEXT
);
