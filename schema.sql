-- The platform's tables, all in one SQLite file (the SQL Server stand-in of stubs/SqlServer.cs),
-- with sample rows so that a fresh start shows content.

-- QPAccountsDB
CREATE TABLE AccountsInfo (
    UserID INTEGER PRIMARY KEY AUTOINCREMENT,
    GameID INTEGER NOT NULL UNIQUE,
    Accounts TEXT NOT NULL UNIQUE,
    NickName TEXT NOT NULL UNIQUE,
    LogonPass TEXT NOT NULL,
    InsurePass TEXT NOT NULL,
    RegisterIP TEXT,
    Compellation TEXT,
    PassPortID TEXT,
    FaceID INTEGER NOT NULL DEFAULT 0,
    Gender INTEGER NOT NULL DEFAULT 1,
    SpreaderID INTEGER,
    RegisterDate DATETIME NOT NULL DEFAULT (datetime('now','localtime'))
);
CREATE TABLE UserSignSystem (
    GameID INTEGER PRIMARY KEY,
    Accounts TEXT NOT NULL,
    SignCount INTEGER NOT NULL,   -- days signed in a row, counted from SignDate
    SignDate DATE NOT NULL
);
CREATE TABLE AccountsMember (
    UserID INTEGER NOT NULL,
    MemberOrder INTEGER NOT NULL,
    MemberOverDate DATETIME NOT NULL,
    PRIMARY KEY (UserID, MemberOrder)
);

-- QPPlatformDB
CREATE TABLE GameTypeItem (TypeID INTEGER PRIMARY KEY, TypeName TEXT NOT NULL);
CREATE TABLE GameKindItem (KindID INTEGER PRIMARY KEY, TypeID INTEGER NOT NULL, KindName TEXT NOT NULL);
CREATE TABLE GamePageItem (PageID INTEGER PRIMARY KEY, ResponseUrl TEXT NOT NULL);

-- QPNativeWebDB
CREATE TABLE GameRulesInfo (
    KindID INTEGER PRIMARY KEY,
    KindName TEXT NOT NULL,
    ImgRuleUrl TEXT,
    ImgIndexUrl TEXT,
    HelpIntro TEXT,
    HelpRule TEXT,
    Nullity INTEGER NOT NULL DEFAULT 0,
    ModifyDate DATETIME NOT NULL DEFAULT (datetime('now','localtime'))
);
CREATE TABLE GameIssueInfo (
    IssueID INTEGER PRIMARY KEY AUTOINCREMENT,
    IssueTitle TEXT NOT NULL,
    IssueContent TEXT,
    IssueType TEXT NOT NULL,
    CollectDate DATETIME NOT NULL DEFAULT (datetime('now','localtime'))
);

-- QPTreasureDB: the roulette
CREATE TABLE LotteryMoney (UserID INTEGER PRIMARY KEY, Integral INTEGER NOT NULL DEFAULT 0);
CREATE TABLE LotteryPrize (PrizeID INTEGER PRIMARY KEY, PrizeName TEXT, WinScore INTEGER NOT NULL, Weight INTEGER NOT NULL);
CREATE TABLE GameLotteryRecord (
    RecordID INTEGER PRIMARY KEY AUTOINCREMENT,
    UserID INTEGER NOT NULL,
    PayUserMedal INTEGER NOT NULL,     -- the prize number
    WinScore INTEGER NOT NULL,
    BeforeUserMedal INTEGER NOT NULL,  -- what is left to draw with
    ClientIP TEXT,
    CollectDate DATETIME NOT NULL DEFAULT (datetime('now','localtime'))
);

-- QPRecordDB
CREATE TABLE RecordGrantMember (
    RecordID INTEGER PRIMARY KEY AUTOINCREMENT,
    MasterID INTEGER NOT NULL,
    UserID INTEGER NOT NULL,
    MemberOrder INTEGER NOT NULL,
    MemberDays INTEGER NOT NULL,
    Reason TEXT,
    ClientIP TEXT,
    CollectDate DATETIME NOT NULL DEFAULT (datetime('now','localtime'))
);

INSERT INTO GameTypeItem VALUES (1, '棋牌游戏'), (2, '休闲游戏');
INSERT INTO GameKindItem VALUES (101, 1, '斗地主'), (102, 1, '牛牛'), (201, 2, '捕鱼');
INSERT INTO GameRulesInfo (KindID, KindName, ImgRuleUrl, ImgIndexUrl, HelpIntro, HelpRule, ModifyDate) VALUES
    (101, '斗地主', '/images/rules/101.png', '/images/index/101.png', '三人游戏, 一人为地主, 两人为农民.', '先出完牌的一方获胜.', '2026-01-03 10:00:00'),
    (102, '牛牛', '/images/rules/102.png', '/images/index/102.png', '每人五张牌, 比较牛的大小.', '三张牌之和为十的倍数即为有牛.', '2026-01-02 10:00:00'),
    (201, '捕鱼', '/images/rules/201.png', '/images/index/201.png', '发射炮弹捕获鱼群.', '捕获的鱼按倍数得分.', '2026-01-01 10:00:00');
INSERT INTO GameIssueInfo (IssueTitle, IssueContent, IssueType, CollectDate) VALUES
    ('平台开服公告', '平台正式开服.', '1', '2026-01-01 09:00:00'),
    ('新游戏上线', '捕鱼现已上线.', '1', '2026-01-05 09:00:00'),
    ('签到活动', '每日签到领取奖励.', '1', '2026-01-10 09:00:00'),
    ('幸运转盘', '转盘抽奖赢会员.', '1', '2026-01-15 09:00:00'),
    ('系统维护', '周三凌晨维护两小时.', '1', '2026-01-20 09:00:00'),
    ('春节活动', '春节期间奖励加倍.', '1', '2026-01-25 09:00:00');
INSERT INTO GamePageItem VALUES (1, '/GameIntroduction.aspx'), (2, '/New/DownLoadCenter.aspx');
INSERT INTO LotteryPrize VALUES
    (1, '实物奖品', 1, 1), (2, '幸运豆', 100, 20), (3, '实物奖品', 1, 1), (4, '大三元', 1, 2),
    (5, '万中无一', 1, 1), (6, '实物奖品', 1, 1), (7, '二龙戏珠', 1, 3), (8, '实物奖品', 1, 1),
    (9, '实物奖品', 1, 1), (10, '幸运豆', 200, 15), (11, '实物奖品', 1, 1), (12, '幸运豆', 500, 10);
