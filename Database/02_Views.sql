-- Views of the product database (SQL Server). Run after 01_Tables.sql.

create view View_Calendar_List as
select a.*, '|' + a.UserList + '|' as UserList2
from Calendar_List a
GO

create view View_Campaign_List as
select a.*, isnull(u.FullName, '') as UserFullName
from Campaign_List a
left join User_List u on a.fk_User = u.pk_User
GO

create view View_Cart_List as
select a.*, isnull(p.ProductName, '') as ProductName, isnull(p.ImagePath, '') as ImagePath, case when p.Score is null then 0 else p.Score end as Score, case when p.Qty is null then 0 else p.Qty end as Inventory
from Cart_List a
left join Product_List p on a.fk_Product = p.pk_Product
GO

create view View_Chance_List as
select a.*, isnull(c.FullName, '') as CustomerName, isnull(u.FullName, '') as UserFullName
from Chance_List a
left join Customer_List c on a.fk_Customer = c.pk_Customer
left join User_List u on a.fk_User = u.pk_User
GO

create view View_Comment_List as
select a.*, isnull(m.ImagePath, '') as ImagePath
from Comment_List a
left join Member_List m on a.CreateUserID = m.pk_Member
GO

create view View_Contract_List as
select a.*, isnull(c.FullName, '') as CustomerName, isnull(u.FullName, '') as UserFullName, isnull(k.FullName, '') as CheckUserName
from Contract_List a
left join Customer_List c on a.fk_Customer = c.pk_Customer
left join User_List u on a.fk_User = u.pk_User
left join User_List k on a.CheckUser = k.pk_User
GO

create view View_Invoice_List as
select a.*, isnull(c.FullName, '') as CustomerName, isnull(u.FullName, '') as UserFullName
from Invoice_List a
left join Customer_List c on a.fk_Customer = c.pk_Customer
left join User_List u on a.fk_User = u.pk_User
GO

create view View_Member_Cart as
select a.*, isnull(p.ProductName, '') as ProductName, isnull(p.ImagePath, '') as ImagePath, isnull(p.CustomerPrice, 0) as Price
from Member_Cart a
left join Product_List p on a.fk_ID = p.pk_Product
GO

create view View_Member_Favorite as
select a.*, isnull(p.ProductName, '') as ProductName, isnull(p.ImagePath, '') as ImagePath, isnull(p.CustomerPrice, 0) as Price
from Member_Favorite a
left join Product_List p on a.fk_ID = p.pk_Product
GO

create view View_Member_History_Merge as
select a.fk_Member, a.fk_ID, max(a.CreateDate) as CreateDate, p.ProductName, p.ImagePath, p.CustomerPrice as Price
from Member_History a
inner join Product_List p on a.fk_ID = p.pk_Product
where a.TypeID = 0
group by a.fk_Member, a.fk_ID, p.ProductName, p.ImagePath, p.CustomerPrice
GO

create view View_Member_Room as
select a.*, isnull(m.FullName, '') as FullName
from Member_Room a
left join Member_List m on a.fk_Member = m.pk_Member
GO

create view View_Member_Timer as
select a.*, isnull(m.FullName, '') as FullName
from Member_Timer a
left join Member_List m on a.fk_Member = m.pk_Member
GO

create view View_Member_Times as
select a.*, isnull(p.ProductName, '') as ProductName
from Member_Times a
left join Product_List p on a.fk_Product = p.pk_Product
GO

create view View_Member_TimesLog as
select a.*, isnull(p.ProductName, '') as ProductName
from Member_TimesLog a
left join Product_List p on a.fk_Product = p.pk_Product
GO

create view View_Notice_Receiver as
select a.*, n.TypeID, n.StatusID, n.Title, n.Description, n.ImagePath, n.FilePath, n.IsTop, n.CreateDate, isnull(d.Title, '') as DepartmentName
from Notice_Receiver a
inner join Notice_List n on a.fk_Notice = n.pk_Notice
left join Department_List d on n.fk_Department = d.pk_Department
GO

create view View_Order_Item as
select a.*, o.TypeID, o.StatusID, o.fk_User, o.fk_Customer
from Order_Item a
inner join Order_List o on a.fk_Order = o.pk_Order
GO

create view View_Order_List as
select a.*, isnull(m.FullName, '') as FullName, isnull(u.FullName, '') as UserFullName
from Order_List a
left join Member_List m on a.fk_Customer = m.pk_Member
left join User_List u on a.fk_User = u.pk_User
GO

create view View_Plan_List as
select a.*, isnull(u.FullName, '') as UserFullName
from Plan_List a
left join User_List u on a.fk_User = u.pk_User
GO

create view View_Process_List as
select a.*, isnull(u.FullName, '') as UserFullName, isnull(k.FullName, '') as CheckUserName
from Process_List a
left join User_List u on a.fk_User = u.pk_User
left join User_List k on a.CheckUser = k.pk_User
GO

create view View_Product_List as
select a.*, isnull(c.CategoryName, '') as CategoryName,
case when c.ParentID > 0 then isnull(t.CategoryName, '') else isnull(c.CategoryName, '') end as CategoryName1,
case when c.ParentID > 0 then c.CategoryName else '' end as CategoryName2,
isnull(u.FullName, '') as FullName, isnull(s.FullName, '') as SupplierName
from Product_List a
left join Product_Category c on a.fk_Category = c.pk_Category
left join Product_Category t on c.ParentID = t.pk_Category
left join User_List u on a.fk_User = u.pk_User
left join Supplier_List s on a.fk_Company = s.pk_Supplier
GO

create view View_Project_Follow as
select a.*, isnull(p.Number, '') as Number, isnull(p.Title, '') as ProjectTitle, isnull(u.FullName, '') as FullName, isnull(d.Title, '') as DepartmentName
from Project_Follow a
left join Project_List p on a.fk_Project = p.pk_Project
left join User_List u on a.fk_User = u.pk_User
left join Department_List d on a.fk_Department = d.pk_Department
GO

create view View_Project_Item as
select a.*, isnull(p.Number, '') as Number, isnull(p.Title, '') as ProjectTitle
from Project_Item a
left join Project_List p on a.fk_Project = p.pk_Project
GO

create view View_Project_Member as
select a.*, isnull(u.FullName, '') as FullName, isnull(u.Phone1, '') as Phone1, case when u.Sex is null then 0 else u.Sex end as Sex, isnull(u.ImagePath1, '') as ImagePath1, isnull(d.Title, '') as DepartmentName
from Project_Member a
left join User_List u on a.fk_User = u.pk_User
left join Department_List d on a.fk_Department = d.pk_Department
GO

create view View_Service_FAQ as
select a.*, isnull(u.FullName, '') as UserFullName
from Service_FAQ a
left join User_List u on a.fk_User = u.pk_User
GO

create view View_Service_List as
select a.*, isnull(c.FullName, '') as CustomerName, isnull(u.FullName, '') as UserFullName
from Service_List a
left join Customer_List c on a.fk_Customer = c.pk_Customer
left join User_List u on a.fk_User = u.pk_User
GO

create view View_Supplier_List as
select a.*, isnull(u.FullName, '') as UserFullName
from Supplier_List a
left join User_List u on a.fk_User = u.pk_User
GO

create view View_Supplier_Follow as
select a.*, isnull(s.FullName, '') as SupplierName
from Supplier_Follow a
left join Supplier_List s on a.fk_Supplier = s.pk_Supplier
GO

create view View_User_List as
select a.*, isnull(d.Title, '') as DepartmentName, isnull(r.Title, '') as RoleName
from User_List a
left join Department_List d on a.fk_Department = d.pk_Department
left join Role_List r on a.fk_Role = r.pk_Role
GO
