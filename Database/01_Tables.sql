-- Tables of the product database (SQL Server). Run once on an empty database.

create table Address_List (
    pk_Address int identity(1,1) primary key,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    NickName nvarchar(50) not null default '',
    FullName nvarchar(50) not null default '',
    FirstName nvarchar(50) not null default '',
    MiddleName nvarchar(50) not null default '',
    LastName nvarchar(50) not null default '',
    Phone1 nvarchar(50) not null default '',
    Phone2 nvarchar(50) not null default '',
    Email1 nvarchar(100) not null default '',
    Email2 nvarchar(100) not null default '',
    Fax nvarchar(50) not null default '',
    Line nvarchar(50) not null default '',
    Wechat nvarchar(50) not null default '',
    QQ nvarchar(50) not null default '',
    Facebook nvarchar(50) not null default '',
    Twitter nvarchar(50) not null default '',
    Linkedin nvarchar(50) not null default '',
    ZipCode nvarchar(50) not null default '',
    Place nvarchar(50) not null default '',
    Address1 nvarchar(500) not null default '',
    Address2 nvarchar(500) not null default '',
    Sex int not null default 0,
    Birthday datetime not null default getdate(),
    Note nvarchar(1000) not null default '',
    Feedback nvarchar(max) not null default '',
    ImagePath nvarchar(200) not null default '',
    FilePath nvarchar(200) not null default '',
    UserList nvarchar(1000) not null default '',
    DepartmentList nvarchar(1000) not null default '',
    RoleList nvarchar(1000) not null default '',
    Url nvarchar(200) not null default '',
    IsFolder bit not null default 0,
    IsStar bit not null default 0,
    ParentID int not null default 0,
    Tags nvarchar(200) not null default '',
    fk_Company int not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Article_List (
    pk_Article int identity(1,1) primary key,
    CategoryID1 int not null default 0,
    CategoryID2 int not null default 0,
    Title nvarchar(200) not null default '',
    Subtitle nvarchar(500) not null default '',
    PageName nvarchar(200) not null default '',
    Tags nvarchar(200) not null default '',
    Description nvarchar(max) not null default '',
    Author nvarchar(50) not null default '',
    ImagePath nvarchar(200) not null default '',
    ImageUrl nvarchar(500) not null default '',
    SEO_Title nvarchar(200) not null default '',
    SEO_Keyword nvarchar(500) not null default '',
    SEO_Description nvarchar(1000) not null default '',
    Clicks int not null default 0,
    SortID int not null default 0,
    IsComment bit not null default 0,
    Issue bit not null default 0,
    Language nvarchar(20) not null default '',
    CreateDate datetime not null default getdate()
)
GO

create table Attendance_List (
    pk_Attendance int identity(1,1) primary key,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Description nvarchar(500) not null default '',
    Note nvarchar(500) not null default '',
    IPAddress nvarchar(50) not null default '',
    Browser nvarchar(50) not null default '',
    SessionID nvarchar(50) not null default '',
    fk_Company int not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Calendar_List (
    pk_Calendar int identity(1,1) primary key,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title nvarchar(100) not null default '',
    Description nvarchar(max) not null default '',
    Note nvarchar(1000) not null default '',
    ImagePath nvarchar(200) not null default '',
    FilePath nvarchar(200) not null default '',
    UserList nvarchar(1000) not null default '',
    DepartmentList nvarchar(1000) not null default '',
    RoleList nvarchar(1000) not null default '',
    Url nvarchar(200) not null default '',
    StartDate datetime not null default getdate(),
    EndDate datetime not null default getdate(),
    IsRemind bit not null default 0,
    AdvancedTime int not null default 0,
    fk_Company int not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Campaign_List (
    pk_Campaign int identity(1,1) primary key,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title nvarchar(100) not null default '',
    Description nvarchar(max) not null default '',
    ProductName nvarchar(100) not null default '',
    Target nvarchar(100) not null default '',
    Budget decimal(18,2) not null default 0,
    BudgetTrue decimal(18,2) not null default 0,
    Result nvarchar(20) not null default '',
    RateReturn decimal(18,2) not null default 0,
    ImagePath nvarchar(200) not null default '',
    FilePath nvarchar(200) not null default '',
    StartDate datetime not null default getdate(),
    EndDate datetime not null default getdate(),
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Cart_List (
    pk_Cart int identity(1,1) primary key,
    fk_Customer int not null default 0,
    fk_Product int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Price decimal(18,2) not null default 0,
    Qty int not null default 0,
    Amount decimal(18,2) not null default 0,
    Points int not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Cart_Pending (
    pk_Pending int identity(1,1) primary key,
    Title nvarchar(50) not null default '',
    MemberID nvarchar(50) not null default '',
    CreateDate datetime not null default getdate(),
    OrderNumber nvarchar(50) not null default '',
    OrderDate nvarchar(50) not null default '',
    SpecialPrice nvarchar(50) not null default '',
    Remark nvarchar(50) not null default ''
)
GO

create table Chance_List (
    pk_Chance int identity(1,1) primary key,
    fk_Customer int not null default 0,
    fk_Product int not null default 0,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    LevelID int not null default 0,
    Title nvarchar(100) not null default '',
    Description nvarchar(max) not null default '',
    Contact nvarchar(50) not null default '',
    ContactPhone nvarchar(50) not null default '',
    ProductName nvarchar(50) not null default '',
    Amount decimal(18,2) not null default 0,
    Advantage nvarchar(50) not null default '',
    State nvarchar(50) not null default '',
    Source nvarchar(50) not null default '',
    ImagePath nvarchar(200) not null default '',
    FilePath nvarchar(200) not null default '',
    IsStar bit not null default 0,
    IsAlert bit not null default 0,
    AlertDate datetime not null default getdate(),
    AlertInfo nvarchar(500) not null default '',
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Comment_List (
    pk_Comment int identity(1,1) primary key,
    fk_ID int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title nvarchar(200) not null default '',
    Subtitle nvarchar(200) not null default '',
    Description nvarchar(max) not null default '',
    Feedback nvarchar(max) not null default '',
    Visual nvarchar(50) not null default '',
    Author nvarchar(50) not null default '',
    Email nvarchar(100) not null default '',
    Phone nvarchar(50) not null default '',
    Address nvarchar(200) not null default '',
    Website nvarchar(200) not null default '',
    IPAddress nvarchar(50) not null default '',
    Browser nvarchar(200) not null default '',
    Issue bit not null default 0,
    IsComment bit not null default 0,
    IsRecommend bit not null default 0,
    IsRead bit not null default 0,
    ReadDate datetime not null default getdate(),
    Clicks int not null default 0,
    SortID int not null default 0,
    Score int not null default 0,
    ScoreIn int not null default 0,
    Language nvarchar(20) not null default '',
    CreateDate datetime not null default getdate(),
    CreateUserID int not null default 0,
    ModifyDate datetime not null default getdate(),
    ModifyUserID int not null default 0
)
GO

create table Contract_List (
    pk_Contract int identity(1,1) primary key,
    fk_Order int not null default 0,
    fk_Customer int not null default 0,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Number nvarchar(50) not null default '',
    Title nvarchar(100) not null default '',
    Description nvarchar(max) not null default '',
    Note nvarchar(max) not null default '',
    FilePath nvarchar(200) not null default '',
    Amount decimal(18,2) not null default 0,
    FinalAmount decimal(18,2) not null default 0,
    SignDate datetime not null default getdate(),
    StartDate datetime not null default getdate(),
    EndDate datetime not null default getdate(),
    IsCheck bit not null default 0,
    CheckUser int not null default 0,
    CheckDate datetime not null default getdate(),
    CheckDepartment int not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Customer_Follow (
    pk_Follow int identity(1,1) primary key,
    fk_Customer int not null default 0,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title nvarchar(100) not null default '',
    Description nvarchar(max) not null default '',
    FollowDate datetime not null default getdate(),
    NextFollow datetime not null default getdate(),
    Remark nvarchar(500) not null default '',
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Customer_List (
    pk_Customer int identity(1,1) primary key,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    FullName nvarchar(100) not null default '',
    ShortName nvarchar(50) not null default '',
    CustomerType nvarchar(50) not null default '',
    CustomerLevel nvarchar(10) not null default '',
    CustomerProperty nvarchar(50) not null default '',
    CustomerState nvarchar(50) not null default '',
    CustomerSource nvarchar(50) not null default '',
    Industry nvarchar(50) not null default '',
    Nature nvarchar(50) not null default '',
    EmployeNum nvarchar(50) not null default '',
    License nvarchar(100) not null default '',
    Tags nvarchar(200) not null default '',
    Contact nvarchar(50) not null default '',
    Website nvarchar(100) not null default '',
    Email nvarchar(100) not null default '',
    TEL nvarchar(50) not null default '',
    Mobile nvarchar(50) not null default '',
    Fax nvarchar(50) not null default '',
    Wechat nvarchar(50) not null default '',
    QQ nvarchar(50) not null default '',
    Wangwang nvarchar(50) not null default '',
    Weibo nvarchar(50) not null default '',
    ZipCode nvarchar(50) not null default '',
    Country nvarchar(50) not null default '',
    Province nvarchar(50) not null default '',
    City nvarchar(50) not null default '',
    County nvarchar(50) not null default '',
    Address nvarchar(500) not null default '',
    Remark nvarchar(500) not null default '',
    Description nvarchar(max) not null default '',
    ImagePath nvarchar(200) not null default '',
    FilePath nvarchar(200) not null default '',
    StartDate datetime not null default getdate(),
    EndDate datetime not null default getdate(),
    IsStar bit not null default 0,
    IsAlert bit not null default 0,
    AlertDate datetime not null default getdate(),
    AlertInfo nvarchar(500) not null default '',
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Department_List (
    pk_Department int identity(1,1) primary key,
    Title nvarchar(50) not null default '',
    SortID int not null default 0
)
GO

create table Document_List (
    pk_Document int identity(1,1) primary key,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title nvarchar(100) not null default '',
    Description nvarchar(max) not null default '',
    Note nvarchar(1000) not null default '',
    Feedback nvarchar(max) not null default '',
    DocumentType int not null default 0,
    FileName nvarchar(100) not null default '',
    FilePath nvarchar(200) not null default '',
    FileType nvarchar(10) not null default '',
    FileSize int not null default 0,
    UserList nvarchar(1000) not null default '',
    DepartmentList nvarchar(1000) not null default '',
    RoleList nvarchar(1000) not null default '',
    Url nvarchar(200) not null default '',
    IsFolder bit not null default 0,
    ParentID int not null default 0,
    Tags nvarchar(200) not null default '',
    Downloads int not null default 0,
    fk_Company int not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Epidemic_List (
    pk_Epidemic int identity(1,1) primary key,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    FullName nvarchar(50) not null default '',
    CellPhone nvarchar(50) not null default '',
    IDNumber nvarchar(50) not null default '',
    CarNumber nvarchar(50) not null default '',
    Address nvarchar(200) not null default '',
    Sex int not null default 0,
    Age int not null default 0,
    BodyTemp decimal(18,2) not null default 0,
    IsMask bit not null default 0,
    MaskRemark nvarchar(100) not null default '',
    WhyOut nvarchar(200) not null default '',
    OutAddress nvarchar(200) not null default '',
    Tracker nvarchar(500) not null default '',
    TouchInfo nvarchar(500) not null default '',
    WhyIn nvarchar(200) not null default '',
    SourceInfo nvarchar(500) not null default '',
    IsHealth bit not null default 0,
    IsEpidemicArea bit not null default 0,
    Remark nvarchar(500) not null default '',
    IPAddress nvarchar(50) not null default '',
    Token nvarchar(50) not null default '',
    Handle nvarchar(50) not null default '',
    HandleTime datetime not null default getdate(),
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Express_List (
    pk_Express int identity(1,1) primary key,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title nvarchar(100) not null default '',
    Description nvarchar(200) not null default '',
    Gateway nvarchar(500) not null default '',
    AppID nvarchar(200) not null default '',
    KeyCode nvarchar(200) not null default '',
    SortID int not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Forum_List (
    pk_Forum int identity(1,1) primary key,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title nvarchar(100) not null default '',
    Description nvarchar(max) not null default '',
    Note nvarchar(1000) not null default '',
    ImagePath nvarchar(200) not null default '',
    FilePath nvarchar(200) not null default '',
    UserList nvarchar(1000) not null default '',
    DepartmentList nvarchar(1000) not null default '',
    RoleList nvarchar(1000) not null default '',
    Url nvarchar(200) not null default '',
    IsStar bit not null default 0,
    IsTop bit not null default 0,
    IsVote bit not null default 0,
    ParentID int not null default 0,
    SortID int not null default 0,
    IsReply bit not null default 0,
    LastReplyUser int not null default 0,
    LastReply datetime not null default getdate(),
    Replies int not null default 0,
    Clicks int not null default 0,
    Likes int not null default 0,
    Tags nvarchar(200) not null default '',
    fk_Company int not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Forum_Vote (
    pk_Vote int identity(1,1) primary key,
    fk_Forum int not null default 0,
    Title nvarchar(200) not null default '',
    SortID int not null default 0,
    Visual varchar(10) not null default '',
    UserList nvarchar(max) not null default '',
    Votes int not null default 0
)
GO

create table Group_List (
    pk_Group int identity(1,1) primary key,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title nvarchar(100) not null default '',
    Description nvarchar(200) not null default '',
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Group_Member (
    pk_Member int identity(1,1) primary key,
    fk_Group int not null default 0,
    FullName nvarchar(50) not null default '',
    CompanyName nvarchar(100) not null default '',
    Phone nvarchar(50) not null default '',
    Email nvarchar(100) not null default '',
    Wechat nvarchar(50) not null default '',
    Description nvarchar(200) not null default '',
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Invoice_List (
    pk_Invoice int identity(1,1) primary key,
    fk_Order int not null default 0,
    fk_Customer int not null default 0,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Number nvarchar(50) not null default '',
    InvoiceNumber nvarchar(50) not null default '',
    Title nvarchar(100) not null default '',
    Description nvarchar(max) not null default '',
    Handler nvarchar(20) not null default '',
    FilePath nvarchar(200) not null default '',
    Amount decimal(18,2) not null default 0,
    StartDate datetime not null default getdate(),
    EndDate datetime not null default getdate(),
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table IP_List (
    pk_IP int identity(1,1) primary key,
    IPAddress nvarchar(50) not null default '',
    Language nvarchar(20) not null default '',
    CreateDate datetime not null default getdate()
)
GO

create table Mail_Account (
    pk_Account int identity(1,1) primary key,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    AccountName nvarchar(100) not null default '',
    DisplayName nvarchar(50) not null default '',
    PopHost varchar(100) not null default '',
    Port int not null default 0,
    UseSSL bit not null default 0,
    SmtpHost varchar(100) not null default '',
    SmtpPort int not null default 0,
    LoginName varchar(100) not null default '',
    Password varchar(100) not null default '',
    SmtpPwd varchar(100) not null default '',
    SmtpUser varchar(100) not null default '',
    SmtpUseSSL bit not null default 0,
    Signature nvarchar(1000) not null default '',
    Note nvarchar(500) not null default '',
    fk_Company int not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Mail_Attachment (
    pk_Attachment int identity(1,1) primary key,
    FileName nvarchar(100) not null default '',
    FilePath nvarchar(200) not null default '',
    FileType nvarchar(10) not null default '',
    FileSize int not null default 0,
    fk_Company int not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate()
)
GO

create table Mail_List (
    pk_Mail int identity(1,1) primary key,
    fk_Account int not null default 0,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    ParentID int not null default 0,
    MailType int not null default 0,
    MailFrom nvarchar(100) not null default '',
    MailTo nvarchar(2000) not null default '',
    MailCc nvarchar(2000) not null default '',
    MailBcc nvarchar(2000) not null default '',
    Subject nvarchar(200) not null default '',
    Body nvarchar(max) not null default '',
    IsBodyHtml bit not null default 0,
    IsInternal bit not null default 0,
    IsSent bit not null default 0,
    SentDate datetime not null default getdate(),
    IsStar bit not null default 0,
    IsAttachment bit not null default 0,
    AttachmentList nvarchar(500) not null default '',
    IsForward bit not null default 0,
    IsRead bit not null default 0,
    ReadDate datetime not null default getdate(),
    Priority int not null default 0,
    IsReply bit not null default 0,
    ReplyDate datetime not null default getdate(),
    fk_Company int not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Mail_Send (
    pk_Send int identity(1,1) primary key,
    fk_Account int not null default 0,
    fk_Template int not null default 0,
    fk_Group int not null default 0,
    fk_Member int not null default 0,
    MailTo nvarchar(200) not null default '',
    MailCc nvarchar(1000) not null default '',
    MailBcc nvarchar(1000) not null default '',
    Subject nvarchar(200) not null default '',
    Body nvarchar(max) not null default '',
    ReceiveName nvarchar(200) not null default '',
    TypeID int not null default 0,
    StatusID int not null default 0,
    IsSend bit not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Member_Address (
    pk_Address int identity(1,1) primary key,
    fk_Member int not null default 0,
    FullName nvarchar(50) not null default '',
    CellPhone nvarchar(20) not null default '',
    AddressInfo nvarchar(500) not null default '',
    Display nvarchar(10) not null default '',
    IsMain bit not null default 0,
    CreateDate datetime not null default getdate()
)
GO

create table Member_Balance (
    pk_Balance int identity(1,1) primary key,
    fk_Member int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Amount1 decimal(18,2) not null default 0,
    Amount2 decimal(18,2) not null default 0,
    AmountTotal decimal(18,2) not null default 0,
    Title nvarchar(100) not null default '',
    Remark nvarchar(200) not null default '',
    CreateDate datetime not null default getdate(),
    CreateUserID int not null default 0,
    ModifyDate datetime not null default getdate(),
    ModifyUserID int not null default 0
)
GO

create table Member_Cart (
    pk_Cart int identity(1,1) primary key,
    fk_Member int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    fk_ID int not null default 0,
    Qty int not null default 0,
    Remark nvarchar(200) not null default '',
    CreateDate datetime not null default getdate()
)
GO

create table Member_Chat (
    pk_Chat int identity(1,1) primary key,
    fk_Member int not null default 0,
    ReceiveUser int not null default 0,
    ReplyUser int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    fk_ID int not null default 0,
    ChatType nvarchar(10) not null default '',
    Guid nvarchar(50) not null default '',
    Contents nvarchar(max) not null default '',
    CreateDate datetime not null default getdate()
)
GO

create table Member_Favorite (
    pk_Favorite int identity(1,1) primary key,
    fk_Member int not null default 0,
    TypeID int not null default 0,
    fk_ID int not null default 0,
    Title nvarchar(100) not null default '',
    Remark nvarchar(200) not null default '',
    Url nvarchar(200) not null default '',
    CreateDate datetime not null default getdate()
)
GO

create table Member_Forgot (
    pk_Forgot int identity(1,1) primary key,
    Phone nvarchar(50) not null default '',
    IPAddress varchar(20) not null default '',
    SessionID varchar(50) not null default '',
    Description nvarchar(200) not null default '',
    Remark nvarchar(200) not null default '',
    StatusID int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyDate datetime not null default getdate()
)
GO

create table Member_History (
    pk_History int identity(1,1) primary key,
    fk_Member int not null default 0,
    TypeID int not null default 0,
    fk_ID int not null default 0,
    CreateDate datetime not null default getdate()
)
GO

create table Member_List (
    pk_Member int identity(1,1) primary key,
    UserName nvarchar(50) not null default '',
    UserPass nvarchar(50) not null default '',
    PayPass nvarchar(50) not null default '',
    Token nvarchar(50) not null default '',
    NickName nvarchar(50) not null default '',
    FirstName nvarchar(50) not null default '',
    LastName nvarchar(50) not null default '',
    FullName nvarchar(50) not null default '',
    Sex int not null default 0,
    Phone1 nvarchar(50) not null default '',
    Phone2 nvarchar(50) not null default '',
    Mobile nvarchar(50) not null default '',
    Fax nvarchar(50) not null default '',
    Email nvarchar(100) not null default '',
    Country nvarchar(50) not null default '',
    CountryID int not null default 0,
    Province nvarchar(50) not null default '',
    ProvinceID int not null default 0,
    City nvarchar(50) not null default '',
    CityID int not null default 0,
    Zip nvarchar(20) not null default '',
    Address nvarchar(500) not null default '',
    Powers nvarchar(50) not null default '',
    Point decimal(18,2) not null default 0,
    LevelID int not null default 0,
    ParentID int not null default 0,
    TypeID int not null default 0,
    Remark nvarchar(500) not null default '',
    IsLock bit not null default 0,
    LastLogin datetime not null default getdate(),
    LastLoginIP nvarchar(50) not null default '',
    LoginTimes int not null default 0,
    ImagePath nvarchar(200) not null default '',
    IsCheck bit not null default 0,
    CheckDate datetime not null default getdate(),
    CheckCode nvarchar(50) not null default '',
    AboutMe nvarchar(1000) not null default '',
    Clicks int not null default 0,
    IsReceiveNews bit not null default 0,
    IsPublic bit not null default 0,
    IsLockBlog bit not null default 0,
    Following nvarchar(max) not null default '',
    Followers nvarchar(max) not null default '',
    Question nvarchar(200) not null default '',
    Answer nvarchar(200) not null default '',
    Birthday datetime not null default getdate(),
    CreateDate datetime not null default getdate()
)
GO

create table Member_Message (
    pk_Message int identity(1,1) primary key,
    Title nvarchar(100) not null default '',
    Contents nvarchar(max) not null default '',
    SendUserID int not null default 0,
    SendUserName nvarchar(50) not null default '',
    ReceiveUserID int not null default 0,
    ReceiveUserName nvarchar(50) not null default '',
    IsRead bit not null default 0,
    IsDeleted bit not null default 0,
    CreateDate datetime not null default getdate()
)
GO

create table Member_Online (
    pk_Online int identity(1,1) primary key,
    fk_Member int not null default 0,
    TypeID int not null default 0,
    SessionID nvarchar(50) not null default '',
    IPAddress nvarchar(50) not null default '',
    Browser nvarchar(200) not null default '',
    LoginTime datetime not null default getdate()
)
GO

create table Member_Point (
    pk_Point int identity(1,1) primary key,
    fk_Member int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Amount decimal(18,2) not null default 0,
    Title nvarchar(100) not null default '',
    Remark nvarchar(200) not null default '',
    CreateDate datetime not null default getdate(),
    CreateUserID int not null default 0,
    ModifyDate datetime not null default getdate(),
    ModifyUserID int not null default 0
)
GO

create table Member_Room (
    pk_Room int identity(1,1) primary key,
    fk_Member int not null default 0,
    fk_Set int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title nvarchar(100) not null default '',
    Description nvarchar(1000) not null default '',
    StartTime datetime not null default getdate(),
    EndTime datetime not null default getdate(),
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Member_RoomSet (
    pk_Set int identity(1,1) primary key,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title nvarchar(100) not null default '',
    Description nvarchar(1000) not null default '',
    ImagePath nvarchar(200) not null default '',
    IsUse bit not null default 0,
    LastUse varchar(50) not null default ''
)
GO

create table Member_Timer (
    pk_Timer int identity(1,1) primary key,
    fk_Member int not null default 0,
    Number varchar(20) not null default '',
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title nvarchar(100) not null default '',
    Description nvarchar(1000) not null default '',
    StartTime datetime not null default getdate(),
    EndTime datetime not null default getdate(),
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Member_Times (
    pk_Times int identity(1,1) primary key,
    fk_Member int not null default 0,
    fk_Product int not null default 0,
    TotalTimes int not null default 0,
    SurplusTimes int not null default 0,
    Amount decimal(18,2) not null default 0,
    Remark nvarchar(50) not null default '',
    StatusID int not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Member_TimesLog (
    pk_Log int identity(1,1) primary key,
    fk_Member int not null default 0,
    fk_Product int not null default 0,
    TotalTimes int not null default 0,
    SurplusTimes int not null default 0,
    CurrentTimes int not null default 0,
    TypeID int not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate()
)
GO

create table Memo_List (
    pk_Memo int identity(1,1) primary key,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title nvarchar(100) not null default '',
    Description nvarchar(max) not null default '',
    ImagePath nvarchar(200) not null default '',
    FilePath nvarchar(200) not null default '',
    UserList nvarchar(1000) not null default '',
    DepartmentList nvarchar(1000) not null default '',
    RoleList nvarchar(1000) not null default '',
    Url nvarchar(200) not null default '',
    IsStar bit not null default 0,
    Tags nvarchar(200) not null default '',
    fk_Company int not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Note_List (
    pk_Note int identity(1,1) primary key,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title nvarchar(100) not null default '',
    Description nvarchar(max) not null default '',
    Note nvarchar(1000) not null default '',
    Feedback nvarchar(max) not null default '',
    ImagePath nvarchar(200) not null default '',
    FilePath nvarchar(200) not null default '',
    UserList nvarchar(1000) not null default '',
    DepartmentList nvarchar(1000) not null default '',
    RoleList nvarchar(1000) not null default '',
    Url nvarchar(200) not null default '',
    IsFolder bit not null default 0,
    IsStar bit not null default 0,
    ParentID int not null default 0,
    Tags nvarchar(200) not null default '',
    fk_Company int not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Notice_List (
    pk_Notice int identity(1,1) primary key,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title nvarchar(100) not null default '',
    Description nvarchar(max) not null default '',
    Note nvarchar(1000) not null default '',
    ImagePath nvarchar(200) not null default '',
    FilePath nvarchar(200) not null default '',
    UserList nvarchar(1000) not null default '',
    DepartmentList nvarchar(1000) not null default '',
    RoleList nvarchar(1000) not null default '',
    Url nvarchar(200) not null default '',
    StartDate datetime not null default getdate(),
    EndDate datetime not null default getdate(),
    IsTop bit not null default 0,
    fk_Company int not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Notice_Receiver (
    pk_Receiver int identity(1,1) primary key,
    fk_Notice int not null default 0,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    IsRead bit not null default 0,
    ReadDate datetime not null default getdate()
)
GO

create table Order_Item (
    pk_Item int identity(1,1) primary key,
    fk_Order int not null default 0,
    fk_Product int not null default 0,
    CategoryName nvarchar(100) not null default '',
    ProductName nvarchar(100) not null default '',
    Number nvarchar(50) not null default '',
    Model nvarchar(50) not null default '',
    ImagePath nvarchar(200) not null default '',
    Price decimal(18,2) not null default 0,
    Amount decimal(18,2) not null default 0,
    Currency int not null default 0,
    Qty int not null default 0,
    Unit nvarchar(10) not null default '',
    Remark nvarchar(200) not null default '',
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Order_List (
    pk_Order int identity(1,1) primary key,
    fk_Customer int not null default 0,
    fk_Express int not null default 0,
    fk_Contract int not null default 0,
    fk_Invoice int not null default 0,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    OrderNumber nvarchar(100) not null default '',
    TrackingNumber nvarchar(100) not null default '',
    CustomerName nvarchar(50) not null default '',
    CustomerSex int not null default 0,
    CustomerPhone1 nvarchar(50) not null default '',
    CustomerPhone2 nvarchar(50) not null default '',
    CustomerQQ nvarchar(50) not null default '',
    CustomerEmail nvarchar(100) not null default '',
    CustomerWX nvarchar(50) not null default '',
    CustomerWW nvarchar(50) not null default '',
    ZipCode nvarchar(50) not null default '',
    Country nvarchar(50) not null default '',
    Province nvarchar(50) not null default '',
    City nvarchar(50) not null default '',
    County nvarchar(50) not null default '',
    Address nvarchar(500) not null default '',
    Title nvarchar(100) not null default '',
    Description nvarchar(max) not null default '',
    Remark nvarchar(500) not null default '',
    Note nvarchar(500) not null default '',
    Freight decimal(18,2) not null default 0,
    Premium decimal(18,2) not null default 0,
    Amount decimal(18,2) not null default 0,
    Gross decimal(18,2) not null default 0,
    Currency int not null default 0,
    fk_Account int not null default 0,
    IsPay bit not null default 0,
    PayDate datetime not null default getdate(),
    ShipmentDate datetime not null default getdate(),
    ShipperCode varchar(20) not null default '',
    LogisticCode nvarchar(100) not null default '',
    LogisticInfo nvarchar(max) not null default '',
    Comments nvarchar(max) not null default '',
    IsAssess bit not null default 0,
    EndDate datetime not null default getdate(),
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Owner_List (
    pk_Owner int identity(1,1) primary key,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    ParentID int not null default 0,
    Number nvarchar(50) not null default '',
    Name nvarchar(50) not null default '',
    Contact nvarchar(50) not null default '',
    Sex int not null default 0,
    Birthday datetime not null default getdate(),
    IDNumber nvarchar(50) not null default '',
    SocialMedia nvarchar(50) not null default '',
    Job nvarchar(50) not null default '',
    Address nvarchar(50) not null default '',
    ImagePath nvarchar(200) not null default '',
    Description nvarchar(500) not null default '',
    IsLogin bit not null default 0,
    Password nvarchar(50) not null default '',
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Plan_List (
    pk_Plan int identity(1,1) primary key,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title nvarchar(100) not null default '',
    Description nvarchar(max) not null default '',
    Note nvarchar(1000) not null default '',
    Feedback nvarchar(max) not null default '',
    ImagePath nvarchar(200) not null default '',
    FilePath nvarchar(200) not null default '',
    UserList nvarchar(1000) not null default '',
    DepartmentList nvarchar(1000) not null default '',
    RoleList nvarchar(1000) not null default '',
    Url nvarchar(200) not null default '',
    StartDate datetime not null default getdate(),
    EndDate datetime not null default getdate(),
    fk_Company int not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Process_List (
    pk_Process int identity(1,1) primary key,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title nvarchar(100) not null default '',
    Description nvarchar(1000) not null default '',
    Note nvarchar(1000) not null default '',
    ImagePath nvarchar(200) not null default '',
    FilePath nvarchar(200) not null default '',
    fk_Company int not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate(),
    IsCheck bit not null default 0,
    CheckUser int not null default 0,
    CheckDate datetime not null default getdate(),
    CheckDepartment int not null default 0,
    AtUser nvarchar(500) not null default '',
    Tags nvarchar(200) not null default '',
    ParentID int not null default 0
)
GO

create table Product_Category (
    pk_Category int identity(1,1) primary key,
    CategoryName nvarchar(100) not null default '',
    Remark nvarchar(500) not null default '',
    ParentID int not null default 0,
    SortID int not null default 0,
    Visible bit not null default 0,
    ImagePath nvarchar(200) not null default '',
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Product_Inventory (
    pk_Inventory int identity(1,1) primary key,
    fk_Product int not null default 0,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title nvarchar(100) not null default '',
    Description nvarchar(max) not null default '',
    Qty int not null default 0,
    InventoryQty int not null default 0,
    DoDate datetime not null default getdate(),
    Remark nvarchar(500) not null default '',
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Product_List (
    pk_Product int identity(1,1) primary key,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    fk_Category int not null default 0,
    ProductName nvarchar(100) not null default '',
    Number nvarchar(50) not null default '',
    Barcode nvarchar(50) not null default '',
    Model nvarchar(50) not null default '',
    Subtitle nvarchar(200) not null default '',
    Description nvarchar(max) not null default '',
    Attribute nvarchar(1000) not null default '',
    Tags nvarchar(100) not null default '',
    CostPrice decimal(18,2) not null default 0,
    CustomerPrice decimal(18,2) not null default 0,
    SpecialPrice decimal(18,2) not null default 0,
    Qty int not null default 0,
    Unit nvarchar(10) not null default '',
    Freight decimal(18,2) not null default 0,
    ImagePath nvarchar(200) not null default '',
    SortID int not null default 0,
    Score int not null default 0,
    IsSale bit not null default 0,
    fk_Company int not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Product_Service (
    pk_Service int identity(1,1) primary key,
    fk_Product int not null default 0,
    fk_Order int not null default 0,
    fk_Customer int not null default 0,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title nvarchar(100) not null default '',
    Description nvarchar(200) not null default '',
    Times int not null default 0,
    StartDate datetime not null default getdate(),
    EndDate datetime not null default getdate(),
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Project_Follow (
    pk_Follow int identity(1,1) primary key,
    fk_Project int not null default 0,
    fk_Item int not null default 0,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title nvarchar(100) not null default '',
    Description nvarchar(max) not null default '',
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Project_Item (
    pk_Item int identity(1,1) primary key,
    fk_Project int not null default 0,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title nvarchar(100) not null default '',
    Description nvarchar(max) not null default '',
    Complete int not null default 0,
    Visual varchar(10) not null default '',
    ImagePath nvarchar(200) not null default '',
    FilePath nvarchar(200) not null default '',
    UserList nvarchar(1000) not null default '',
    StartDate datetime not null default getdate(),
    EndDate datetime not null default getdate(),
    StartDateTrue datetime not null default getdate(),
    EndDateTrue datetime not null default getdate(),
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Project_List (
    pk_Project int identity(1,1) primary key,
    fk_Customer int not null default 0,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    LevelID int not null default 0,
    Number nvarchar(100) not null default '',
    Title nvarchar(100) not null default '',
    Description nvarchar(max) not null default '',
    Remark nvarchar(500) not null default '',
    Note nvarchar(500) not null default '',
    Industry nvarchar(50) not null default '',
    Amount decimal(18,2) not null default 0,
    ImagePath nvarchar(200) not null default '',
    FilePath nvarchar(200) not null default '',
    StartDate datetime not null default getdate(),
    EndDate datetime not null default getdate(),
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Project_Member (
    pk_Member int identity(1,1) primary key,
    fk_Project int not null default 0,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    IsLeader bit not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Role_List (
    pk_Role int identity(1,1) primary key,
    Title nvarchar(50) not null default '',
    Power int not null default 0
)
GO

create table Service_FAQ (
    pk_FAQ int identity(1,1) primary key,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title nvarchar(100) not null default '',
    Description nvarchar(max) not null default '',
    Note nvarchar(max) not null default '',
    Tags nvarchar(50) not null default '',
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Service_List (
    pk_Service int identity(1,1) primary key,
    fk_Order int not null default 0,
    fk_Customer int not null default 0,
    fk_Product int not null default 0,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    LevelID int not null default 0,
    Number nvarchar(50) not null default '',
    Title nvarchar(100) not null default '',
    ServiceType nvarchar(50) not null default '',
    Source nvarchar(50) not null default '',
    Description nvarchar(max) not null default '',
    Note nvarchar(max) not null default '',
    Remark nvarchar(max) not null default '',
    Feedback nvarchar(max) not null default '',
    FilePath nvarchar(200) not null default '',
    StartDate datetime not null default getdate(),
    EndDate datetime not null default getdate(),
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Site_List (
    pk_Site int identity(1,1) primary key,
    Language nvarchar(20) not null default '',
    SiteTitle nvarchar(200) not null default '',
    SiteKeyword nvarchar(500) not null default '',
    SiteDescription nvarchar(1000) not null default '',
    SiteTheme nvarchar(50) not null default '',
    UrlExtension nvarchar(20) not null default '',
    ArticleTitleLength int not null default 0,
    PageSizeGD int not null default 0,
    PageSizeZX int not null default 0,
    PageSizeXG int not null default 0
)
GO

create table SMS_List (
    pk_SMS int identity(1,1) primary key,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title nvarchar(100) not null default '',
    Description nvarchar(200) not null default '',
    FormUrl nvarchar(200) not null default '',
    FormData nvarchar(500) not null default '',
    AppKey nvarchar(50) not null default '',
    SecretKey nvarchar(50) not null default '',
    TemplateId nvarchar(50) not null default '',
    UserName nvarchar(50) not null default '',
    Password nvarchar(50) not null default '',
    SortID int not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table SMS_Log (
    pk_Log int identity(1,1) primary key,
    fk_SMS int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title nvarchar(100) not null default '',
    Description nvarchar(200) not null default '',
    FullName nvarchar(10) not null default '',
    Phone nvarchar(20) not null default '',
    Contents nvarchar(500) not null default '',
    Result nvarchar(500) not null default '',
    CreateDate datetime not null default getdate(),
    CreateUserID int not null default 0
)
GO

create table SMS_Send (
    pk_Send int identity(1,1) primary key,
    fk_SMS int not null default 0,
    fk_Template int not null default 0,
    fk_Group int not null default 0,
    fk_Member int not null default 0,
    SendTo nvarchar(200) not null default '',
    Title nvarchar(100) not null default '',
    Body nvarchar(1000) not null default '',
    ReceiveName nvarchar(200) not null default '',
    TypeID int not null default 0,
    StatusID int not null default 0,
    IsSend bit not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table SMS_Template (
    pk_Template int identity(1,1) primary key,
    TemplateName nvarchar(100) not null default '',
    Title nvarchar(100) not null default '',
    Body nvarchar(1000) not null default '',
    Description nvarchar(500) not null default '',
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Supplier_Follow (
    pk_Follow int identity(1,1) primary key,
    fk_Supplier int not null default 0,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title nvarchar(100) not null default '',
    Description nvarchar(max) not null default '',
    FollowDate datetime not null default getdate(),
    NextFollow datetime not null default getdate(),
    Remark nvarchar(500) not null default '',
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Supplier_List (
    pk_Supplier int identity(1,1) primary key,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    FullName nvarchar(100) not null default '',
    ShortName nvarchar(10) not null default '',
    SupplierType nvarchar(50) not null default '',
    SupplierLevel nvarchar(10) not null default '',
    SupplierProperty nvarchar(50) not null default '',
    SupplierState nvarchar(50) not null default '',
    SupplierSource nvarchar(50) not null default '',
    Industry nvarchar(50) not null default '',
    Nature nvarchar(50) not null default '',
    EmployeNum nvarchar(50) not null default '',
    License nvarchar(100) not null default '',
    Tags nvarchar(200) not null default '',
    Contact nvarchar(50) not null default '',
    Website nvarchar(100) not null default '',
    Email nvarchar(100) not null default '',
    TEL nvarchar(50) not null default '',
    Mobile nvarchar(50) not null default '',
    Fax nvarchar(50) not null default '',
    Wechat nvarchar(50) not null default '',
    QQ nvarchar(50) not null default '',
    Wangwang nvarchar(50) not null default '',
    Weibo nvarchar(50) not null default '',
    ZipCode nvarchar(50) not null default '',
    Country nvarchar(50) not null default '',
    Province nvarchar(50) not null default '',
    City nvarchar(50) not null default '',
    County nvarchar(50) not null default '',
    Address nvarchar(500) not null default '',
    Remark nvarchar(500) not null default '',
    Description nvarchar(max) not null default '',
    ImagePath nvarchar(200) not null default '',
    FilePath nvarchar(200) not null default '',
    StartDate datetime not null default getdate(),
    EndDate datetime not null default getdate(),
    IsStar bit not null default 0,
    IsAlert bit not null default 0,
    AlertDate datetime not null default getdate(),
    AlertInfo nvarchar(500) not null default '',
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Sys_Express (
    pk_Express int identity(1,1) primary key,
    FullName nvarchar(50) not null default '',
    ShortName nvarchar(20) not null default '',
    Visible bit not null default 0
)
GO

create table Sys_StatusID (
    pk_StatusID int identity(1,1) primary key,
    TableName nvarchar(50) not null default '',
    ID int not null default 0,
    StatusName_CHS nvarchar(50) not null default '',
    SortID int not null default 0
)
GO

create table Sys_TypeID (
    pk_TypeID int identity(1,1) primary key,
    TableName nvarchar(50) not null default '',
    ID int not null default 0,
    TypeName_CHS nvarchar(50) not null default '',
    Description_CHS nvarchar(max) not null default '',
    SortID int not null default 0
)
GO

create table Task_List (
    pk_Task int identity(1,1) primary key,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title nvarchar(100) not null default '',
    Description nvarchar(max) not null default '',
    Note nvarchar(1000) not null default '',
    Feedback nvarchar(max) not null default '',
    ImagePath nvarchar(200) not null default '',
    FilePath nvarchar(200) not null default '',
    UserList nvarchar(1000) not null default '',
    DepartmentList nvarchar(1000) not null default '',
    RoleList nvarchar(1000) not null default '',
    Url nvarchar(200) not null default '',
    StartDate datetime not null default getdate(),
    EndDate datetime not null default getdate(),
    IsComplete bit not null default 0,
    CompleteDate datetime not null default getdate(),
    IsCancel bit not null default 0,
    CancelDate datetime not null default getdate(),
    IsTop bit not null default 0,
    fk_Company int not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Task_Receiver (
    pk_Receiver int identity(1,1) primary key,
    fk_Task int not null default 0,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    IsRead bit not null default 0,
    ReadDate datetime not null default getdate(),
    IsReceive bit not null default 0,
    ReceiveDate datetime not null default getdate(),
    StatusID int not null default 0
)
GO

create table User_List (
    pk_User int identity(1,1) primary key,
    UserName nvarchar(50) not null default '',
    Password nvarchar(50) not null default '',
    FullName nvarchar(50) not null default '',
    Phone1 nvarchar(50) not null default '',
    Sex int not null default 0,
    fk_Department int not null default 0,
    fk_Role int not null default 0,
    ImagePath1 nvarchar(200) not null default '',
    Skin nvarchar(50) not null default '',
    Status nvarchar(200) not null default '',
    IsLock bit not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Wage_List (
    pk_Wage int identity(1,1) primary key,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    FullName nvarchar(10) not null default '',
    DepartmentName nvarchar(20) not null default '',
    TitleName nvarchar(10) not null default '',
    Title nvarchar(100) not null default '',
    Description nvarchar(1000) not null default '',
    StartDate datetime not null default getdate(),
    EndDate datetime not null default getdate(),
    BaseWage decimal(18,2) not null default 0,
    WorkDays decimal(18,2) not null default 0,
    OTWage decimal(18,2) not null default 0,
    OTDays decimal(18,2) not null default 0,
    LevelWage decimal(18,2) not null default 0,
    PerformanceWage decimal(18,2) not null default 0,
    ReissueWage decimal(18,2) not null default 0,
    Commission decimal(18,2) not null default 0,
    Bonus decimal(18,2) not null default 0,
    Subsidy decimal(18,2) not null default 0,
    SocialSecurity decimal(18,2) not null default 0,
    AccumulationFund decimal(18,2) not null default 0,
    IncomeTax decimal(18,2) not null default 0,
    Deductions decimal(18,2) not null default 0,
    Other decimal(18,2) not null default 0,
    OtherRemark nvarchar(100) not null default '',
    TotalWage decimal(18,2) not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Workflow_List (
    pk_Workflow int identity(1,1) primary key,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    fk_Template int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    CurrentStepID int not null default 0,
    NextStepID int not null default 0,
    Number nvarchar(50) not null default '',
    Title nvarchar(100) not null default '',
    Description nvarchar(max) not null default '',
    fk_Company int not null default 0,
    StartDate datetime not null default getdate(),
    EndDate datetime not null default getdate(),
    NotifyUser nvarchar(1000) not null default '',
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Workflow_Log (
    pk_Log int identity(1,1) primary key,
    fk_Workflow int not null default 0,
    fk_Step int not null default 0,
    OldDescription nvarchar(max) not null default '',
    Description nvarchar(max) not null default '',
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate()
)
GO

create table Workflow_Receiver (
    pk_Receiver int identity(1,1) primary key,
    fk_Workflow int not null default 0,
    fk_Template int not null default 0,
    fk_Step int not null default 0,
    fk_Signature int not null default 0,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    IsCheck bit not null default 0,
    CheckDate datetime not null default getdate(),
    TypeID int not null default 0,
    StatusID int not null default 0,
    Note nvarchar(1000) not null default '',
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate()
)
GO

create table Workflow_Signature (
    pk_Signature int identity(1,1) primary key,
    UserList nvarchar(1000) not null default '',
    DepartmentList nvarchar(1000) not null default '',
    RoleList nvarchar(1000) not null default '',
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title nvarchar(100) not null default '',
    Description nvarchar(500) not null default '',
    Password nvarchar(50) not null default '',
    FileName nvarchar(100) not null default '',
    FilePath nvarchar(200) not null default '',
    FileType nvarchar(10) not null default '',
    FileSize int not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate()
)
GO

create table Workflow_Step (
    pk_Step int identity(1,1) primary key,
    fk_Template int not null default 0,
    UserList nvarchar(1000) not null default '',
    DepartmentList nvarchar(1000) not null default '',
    RoleList nvarchar(1000) not null default '',
    Title nvarchar(100) not null default '',
    Description nvarchar(500) not null default '',
    SortID int not null default 0,
    IsCounterSign bit not null default 0,
    fk_Company int not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO

create table Workflow_Template (
    pk_Template int identity(1,1) primary key,
    TemplateName nvarchar(100) not null default '',
    UserList nvarchar(1000) not null default '',
    DepartmentList nvarchar(1000) not null default '',
    RoleList nvarchar(1000) not null default '',
    Description nvarchar(max) not null default '',
    ParentID int not null default 0,
    SortID int not null default 0,
    Visible bit not null default 0,
    fk_Company int not null default 0,
    IsStepFree bit not null default 0,
    CreateUser int not null default 0,
    CreateDate datetime not null default getdate(),
    ModifyUser int not null default 0,
    ModifyDate datetime not null default getdate()
)
GO
