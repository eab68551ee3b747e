/*
 * Maps one row of the Product_List table onto a plain object: each column has a private field
 * behind a matching get/set property, and four methods move those fields to and from the database.
 * GetData fills the fields from the row whose pk_Product equals the given id. InsertData and
 * UpdateData write the current field values as a new row or over an existing one. DeleteData
 * removes a row by id through Sql.SqlQuery. The fields are the only state the methods share, so
 * callers set the properties, or call GetData, before inserting or updating. Each database method
 * opens its own connection from Connection.ConnString() and closes it before returning.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace SolneLia.Office.Product
{
/// <summary>
///Product.List 的摘要说明
/// </summary>
public class List
{
	#region 字段定义...
	/// <summary>
	/// Only GetData writes this field, and InsertData and UpdateData never read it. The row they
	/// touch is chosen by the database's generated key or by the id argument.
	/// </summary>
	private int _pk_Product;
	private int _fk_User;
	private int _fk_Department;
	private int _TypeID;
	private int _StatusID;
	private int _fk_Category;
	/// <summary>
	/// String fields stay null until a property sets them or GetData loads them. A null parameter
	/// Value is sent as no value at all, which makes InsertData or UpdateData fail.
	/// </summary>
	private string _ProductName;
	private string _Number;
	private string _Barcode;
	private string _Model;
	private string _Subtitle;
	private string _Description;
	private string _Attribute;
	private string _Tags;
	private decimal _CostPrice;
	private decimal _CustomerPrice;
	private decimal _SpecialPrice;
	private int _Qty;
	private string _Unit;
	private decimal _Freight;
	private string _ImagePath;
	private int _SortID;
	private int _Score;
	private bool _IsSale;
	private int _fk_Company;
	private int _CreateUser;
	/// <summary>
	/// Both dates are kept as text and passed to SqlDbType.DateTime parameters. The text is
	/// converted when the command runs, so a string that cannot be parsed as a date makes the
	/// command throw.
	/// </summary>
	private string _CreateDate;
	private int _ModifyUser;
	private string _ModifyDate;

	#endregion

	#region 参数...
	/// <summary>
	/// Setting this property does not choose the row for UpdateData or DeleteData; those methods
	/// use their id argument.
	/// </summary>
	public int pk_Product
	{
		get {return _pk_Product;}
		set {_pk_Product = value;}
	}

	public int fk_User
	{
		get {return _fk_User;}
		set {_fk_User = value;}
	}

	public int fk_Department
	{
		get {return _fk_Department;}
		set {_fk_Department = value;}
	}

	public int TypeID
	{
		get {return _TypeID;}
		set {_TypeID = value;}
	}

	public int StatusID
	{
		get {return _StatusID;}
		set {_StatusID = value;}
	}

	public int fk_Category
	{
		get {return _fk_Category;}
		set {_fk_Category = value;}
	}

	public string ProductName
	{
		get {return _ProductName;}
		set {_ProductName = value;}
	}

	public string Number
	{
		get {return _Number;}
		set {_Number = value;}
	}

	public string Barcode
	{
		get {return _Barcode;}
		set {_Barcode = value;}
	}

	public string Model
	{
		get {return _Model;}
		set {_Model = value;}
	}

	public string Subtitle
	{
		get {return _Subtitle;}
		set {_Subtitle = value;}
	}

	public string Description
	{
		get {return _Description;}
		set {_Description = value;}
	}

	public string Attribute
	{
		get {return _Attribute;}
		set {_Attribute = value;}
	}

	public string Tags
	{
		get {return _Tags;}
		set {_Tags = value;}
	}

	public decimal CostPrice
	{
		get {return _CostPrice;}
		set {_CostPrice = value;}
	}

	public decimal CustomerPrice
	{
		get {return _CustomerPrice;}
		set {_CustomerPrice = value;}
	}

	public decimal SpecialPrice
	{
		get {return _SpecialPrice;}
		set {_SpecialPrice = value;}
	}

	public int Qty
	{
		get {return _Qty;}
		set {_Qty = value;}
	}

	public string Unit
	{
		get {return _Unit;}
		set {_Unit = value;}
	}

	public decimal Freight
	{
		get {return _Freight;}
		set {_Freight = value;}
	}

	public string ImagePath
	{
		get {return _ImagePath;}
		set {_ImagePath = value;}
	}

	public int SortID
	{
		get {return _SortID;}
		set {_SortID = value;}
	}

	public int Score
	{
		get {return _Score;}
		set {_Score = value;}
	}

	public bool IsSale
	{
		get {return _IsSale;}
		set {_IsSale = value;}
	}

	public int fk_Company
	{
		get {return _fk_Company;}
		set {_fk_Company = value;}
	}

	public int CreateUser
	{
		get {return _CreateUser;}
		set {_CreateUser = value;}
	}

	public string CreateDate
	{
		get {return _CreateDate;}
		set {_CreateDate = value;}
	}

	public int ModifyUser
	{
		get {return _ModifyUser;}
		set {_ModifyUser = value;}
	}

	public string ModifyDate
	{
		get {return _ModifyDate;}
		set {_ModifyDate = value;}
	}

	#endregion
	#region 获取一条表数据或者一条记录...
	/// <summary>
	/// 根据参数ID，查询在数据表Product_List中的数据信息
	/// </summary>
	/// <param name="id">ID</param>
	public void GetData(int id)
	{
		// Each call opens a new connection, and the finally block closes it even when reading or
		// converting throws.
		SqlConnection cn=new SqlConnection(Connection.ConnString());
		try
		{
			cn.Open();
			// Columns are read by name below, so the order in which select * returns them does not
			// matter.
			string sql="select * from Product_List where pk_Product=@pk_Product";
			//创建SqlCommand对象,使用Command对象的ExecuteReader()方法来返回一个SqlDataReader对象
			SqlCommand cmd=new SqlCommand(sql,cn);
			cmd.Parameters.Add(new SqlParameter("@pk_Product",SqlDbType.Int));
			cmd.Parameters["@pk_Product"].Value=id;
			// The reader is never closed on its own; closing the connection in the finally block
			// ends it.
			SqlDataReader dr=cmd.ExecuteReader();
			// Only the first row is read. If nothing matches, no field changes and no error is
			// raised, so the object keeps whatever values it held before.
			if(dr.Read())//如果返回一个合法的行，将其转换
			{
				// Each value is turned into text and then converted. A NULL column gives an empty
				// string, Convert.ToInt32 then throws FormatException, and the fields assigned
				// before that point are already overwritten.
				_pk_Product=Convert.ToInt32(dr["pk_Product"].ToString());
				_fk_User=Convert.ToInt32(dr["fk_User"].ToString());
				_fk_Department=Convert.ToInt32(dr["fk_Department"].ToString());
				_TypeID=Convert.ToInt32(dr["TypeID"].ToString());
				_StatusID=Convert.ToInt32(dr["StatusID"].ToString());
				_fk_Category=Convert.ToInt32(dr["fk_Category"].ToString());
				_ProductName=dr["ProductName"].ToString();
				_Number=dr["Number"].ToString();
				_Barcode=dr["Barcode"].ToString();
				_Model=dr["Model"].ToString();
				_Subtitle=dr["Subtitle"].ToString();
				_Description=dr["Description"].ToString();
				_Attribute=dr["Attribute"].ToString();
				_Tags=dr["Tags"].ToString();
				// Decimal columns pass through culture-formatted text. Convert.ToDecimal parses it
				// with the same current culture, so for example 12.50 comes back unchanged.
				_CostPrice=Convert.ToDecimal(dr["CostPrice"].ToString());
				_CustomerPrice=Convert.ToDecimal(dr["CustomerPrice"].ToString());
				_SpecialPrice=Convert.ToDecimal(dr["SpecialPrice"].ToString());
				_Qty=Convert.ToInt32(dr["Qty"].ToString());
				_Unit=dr["Unit"].ToString();
				_Freight=Convert.ToDecimal(dr["Freight"].ToString());
				_ImagePath=dr["ImagePath"].ToString();
				_SortID=Convert.ToInt32(dr["SortID"].ToString());
				_Score=Convert.ToInt32(dr["Score"].ToString());
				// A bit column's ToString gives "True" or "False", which Convert.ToBoolean parses
				// back.
				_IsSale=Convert.ToBoolean(dr["IsSale"].ToString());
				_fk_Company=Convert.ToInt32(dr["fk_Company"].ToString());
				_CreateUser=Convert.ToInt32(dr["CreateUser"].ToString());
				// The DateTime is stored as text in the current culture's format. InsertData and
				// UpdateData turn that text back into a date when they send it.
				_CreateDate=dr["CreateDate"].ToString();
				_ModifyUser=Convert.ToInt32(dr["ModifyUser"].ToString());
				_ModifyDate=dr["ModifyDate"].ToString();

			}
		}
		finally
		{
			cn.Close();
		}
	}
	#endregion
	
	#region 插入操作数据...
	/// <summary>
	/// 将数据插入到数据库中，并返回产生的ID值
	/// </summary>
	/// <returns>产生的ID</returns>
	public int InsertData()
	{
		// The connection is opened here and closed in the finally block whether the insert
		// succeeds, fails or returns 0.
		SqlConnection cn=new SqlConnection(Connection.ConnString());
		try
		{
			cn.Open() ;
			//往数据表Product_List中插入数据
			string sql ="insert into Product_List(fk_User,fk_Department,TypeID,StatusID,fk_Category,ProductName,Number,Barcode,Model,Subtitle,Description,Attribute,Tags,CostPrice,CustomerPrice,SpecialPrice,Qty,Unit,Freight,ImagePath,SortID,Score,IsSale,fk_Company,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_User,@fk_Department,@TypeID,@StatusID,@fk_Category,@ProductName,@Number,@Barcode,@Model,@Subtitle,@Description,@Attribute,@Tags,@CostPrice,@CustomerPrice,@SpecialPrice,@Qty,@Unit,@Freight,@ImagePath,@SortID,@Score,@IsSale,@fk_Company,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
			SqlCommand cmd=new SqlCommand(sql,cn) ;
			cmd.Parameters.Add(new SqlParameter("@fk_User",System.Data.SqlDbType.Int));
			cmd.Parameters["@fk_User"].Value=_fk_User;
			cmd.Parameters.Add(new SqlParameter("@fk_Department",System.Data.SqlDbType.Int));
			cmd.Parameters["@fk_Department"].Value=_fk_Department;
			cmd.Parameters.Add(new SqlParameter("@TypeID",System.Data.SqlDbType.Int));
			cmd.Parameters["@TypeID"].Value=_TypeID;
			cmd.Parameters.Add(new SqlParameter("@StatusID",System.Data.SqlDbType.Int));
			cmd.Parameters["@StatusID"].Value=_StatusID;
			cmd.Parameters.Add(new SqlParameter("@fk_Category",System.Data.SqlDbType.Int));
			cmd.Parameters["@fk_Category"].Value=_fk_Category;
			// The Size values cap each string. The provider cuts a longer input string to that
			// length before sending it, so a 120-character name is stored as its first 100
			// characters.
			cmd.Parameters.Add(new SqlParameter("@ProductName",System.Data.SqlDbType.NVarChar,100));
			cmd.Parameters["@ProductName"].Value=_ProductName;
			cmd.Parameters.Add(new SqlParameter("@Number",System.Data.SqlDbType.NVarChar,50));
			cmd.Parameters["@Number"].Value=_Number;
			cmd.Parameters.Add(new SqlParameter("@Barcode",System.Data.SqlDbType.NVarChar,50));
			cmd.Parameters["@Barcode"].Value=_Barcode;
			cmd.Parameters.Add(new SqlParameter("@Model",System.Data.SqlDbType.NVarChar,50));
			cmd.Parameters["@Model"].Value=_Model;
			cmd.Parameters.Add(new SqlParameter("@Subtitle",System.Data.SqlDbType.NVarChar,200));
			cmd.Parameters["@Subtitle"].Value=_Subtitle;
			// A size of -1 declares nvarchar(max), so Description is sent without any length cap.
			cmd.Parameters.Add(new SqlParameter("@Description",System.Data.SqlDbType.NVarChar,-1));
			cmd.Parameters["@Description"].Value=_Description;
			cmd.Parameters.Add(new SqlParameter("@Attribute",System.Data.SqlDbType.NVarChar,1000));
			cmd.Parameters["@Attribute"].Value=_Attribute;
			cmd.Parameters.Add(new SqlParameter("@Tags",System.Data.SqlDbType.NVarChar,100));
			cmd.Parameters["@Tags"].Value=_Tags;
			// No precision or scale is given, so these values are inferred from each decimal value
			// at run time.
			cmd.Parameters.Add(new SqlParameter("@CostPrice",System.Data.SqlDbType.Decimal));
			cmd.Parameters["@CostPrice"].Value=_CostPrice;
			cmd.Parameters.Add(new SqlParameter("@CustomerPrice",System.Data.SqlDbType.Decimal));
			cmd.Parameters["@CustomerPrice"].Value=_CustomerPrice;
			cmd.Parameters.Add(new SqlParameter("@SpecialPrice",System.Data.SqlDbType.Decimal));
			cmd.Parameters["@SpecialPrice"].Value=_SpecialPrice;
			cmd.Parameters.Add(new SqlParameter("@Qty",System.Data.SqlDbType.Int));
			cmd.Parameters["@Qty"].Value=_Qty;
			cmd.Parameters.Add(new SqlParameter("@Unit",System.Data.SqlDbType.NVarChar,10));
			cmd.Parameters["@Unit"].Value=_Unit;
			cmd.Parameters.Add(new SqlParameter("@Freight",System.Data.SqlDbType.Decimal));
			cmd.Parameters["@Freight"].Value=_Freight;
			cmd.Parameters.Add(new SqlParameter("@ImagePath",System.Data.SqlDbType.NVarChar,200));
			cmd.Parameters["@ImagePath"].Value=_ImagePath;
			cmd.Parameters.Add(new SqlParameter("@SortID",System.Data.SqlDbType.Int));
			cmd.Parameters["@SortID"].Value=_SortID;
			cmd.Parameters.Add(new SqlParameter("@Score",System.Data.SqlDbType.Int));
			cmd.Parameters["@Score"].Value=_Score;
			cmd.Parameters.Add(new SqlParameter("@IsSale",System.Data.SqlDbType.Bit));
			cmd.Parameters["@IsSale"].Value=_IsSale;
			cmd.Parameters.Add(new SqlParameter("@fk_Company",System.Data.SqlDbType.Int));
			cmd.Parameters["@fk_Company"].Value=_fk_Company;
			cmd.Parameters.Add(new SqlParameter("@CreateUser",System.Data.SqlDbType.Int));
			cmd.Parameters["@CreateUser"].Value=_CreateUser;
			cmd.Parameters.Add(new SqlParameter("@CreateDate",System.Data.SqlDbType.DateTime));
			cmd.Parameters["@CreateDate"].Value=_CreateDate;
			cmd.Parameters.Add(new SqlParameter("@ModifyUser",System.Data.SqlDbType.Int));
			cmd.Parameters["@ModifyUser"].Value=_ModifyUser;
			cmd.Parameters.Add(new SqlParameter("@ModifyDate",System.Data.SqlDbType.DateTime));
			cmd.Parameters["@ModifyDate"].Value=_ModifyDate;

			// The affected-row count is ignored. Success is judged only by the absence of an
			// exception.
			cmd.ExecuteNonQuery();//执行insert操作
			//获取插入操作所产生的id,方法是调用一次@@identity
			cmd.CommandText="select @@identity";
			// ExecuteScalar returns the identity as a numeric object, and Convert.ToInt32 reduces
			// it to an int. If the new row got key 42, the method returns 42, but _pk_Product is
			// not updated.
			return Convert.ToInt32(cmd.ExecuteScalar());
		}
		catch
		{
			// Any exception from opening, inserting or reading the identity lands here. A return
			// of 0 is therefore the only sign of failure, and the exception's details are lost.
			return 0;
		}
		finally
		{
			cn.Close() ;
		}
	}
	#endregion
	
	#region  更新操作数据...
	/// <summary>
	/// 根据ID更新数据表Product_List中的数据
	/// </summary>
	/// <param name="id">ID</param>
	public void UpdateData(int id)
	{
		// Unlike InsertData, this method has no catch, so database or conversion errors reach the
		// caller once the finally block has closed the connection.
		SqlConnection cn=new SqlConnection(Connection.ConnString());
		try
		{
			cn.Open() ;
			// Every column is overwritten, including CreateUser and CreateDate. If a caller sets
			// only a few properties without first calling GetData, the other columns are replaced
			// with 0, false or null.
			string strSql =
				@"update Product_List 
				set fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,fk_Category=@fk_Category,ProductName=@ProductName,Number=@Number,Barcode=@Barcode,Model=@Model,Subtitle=@Subtitle,Description=@Description,Attribute=@Attribute,Tags=@Tags,CostPrice=@CostPrice,CustomerPrice=@CustomerPrice,SpecialPrice=@SpecialPrice,Qty=@Qty,Unit=@Unit,Freight=@Freight,ImagePath=@ImagePath,SortID=@SortID,Score=@Score,IsSale=@IsSale,fk_Company=@fk_Company,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Product=@pk_Product";
			SqlCommand cmd=new SqlCommand(strSql,cn) ;
			cmd.Parameters.Add(new SqlParameter("@fk_User",System.Data.SqlDbType.Int));
			cmd.Parameters["@fk_User"].Value=_fk_User;
			cmd.Parameters.Add(new SqlParameter("@fk_Department",System.Data.SqlDbType.Int));
			cmd.Parameters["@fk_Department"].Value=_fk_Department;
			cmd.Parameters.Add(new SqlParameter("@TypeID",System.Data.SqlDbType.Int));
			cmd.Parameters["@TypeID"].Value=_TypeID;
			cmd.Parameters.Add(new SqlParameter("@StatusID",System.Data.SqlDbType.Int));
			cmd.Parameters["@StatusID"].Value=_StatusID;
			cmd.Parameters.Add(new SqlParameter("@fk_Category",System.Data.SqlDbType.Int));
			cmd.Parameters["@fk_Category"].Value=_fk_Category;
			cmd.Parameters.Add(new SqlParameter("@ProductName",System.Data.SqlDbType.NVarChar,100));
			cmd.Parameters["@ProductName"].Value=_ProductName;
			cmd.Parameters.Add(new SqlParameter("@Number",System.Data.SqlDbType.NVarChar,50));
			cmd.Parameters["@Number"].Value=_Number;
			cmd.Parameters.Add(new SqlParameter("@Barcode",System.Data.SqlDbType.NVarChar,50));
			cmd.Parameters["@Barcode"].Value=_Barcode;
			cmd.Parameters.Add(new SqlParameter("@Model",System.Data.SqlDbType.NVarChar,50));
			cmd.Parameters["@Model"].Value=_Model;
			cmd.Parameters.Add(new SqlParameter("@Subtitle",System.Data.SqlDbType.NVarChar,200));
			cmd.Parameters["@Subtitle"].Value=_Subtitle;
			cmd.Parameters.Add(new SqlParameter("@Description",System.Data.SqlDbType.NVarChar,-1));
			cmd.Parameters["@Description"].Value=_Description;
			cmd.Parameters.Add(new SqlParameter("@Attribute",System.Data.SqlDbType.NVarChar,1000));
			cmd.Parameters["@Attribute"].Value=_Attribute;
			cmd.Parameters.Add(new SqlParameter("@Tags",System.Data.SqlDbType.NVarChar,100));
			cmd.Parameters["@Tags"].Value=_Tags;
			cmd.Parameters.Add(new SqlParameter("@CostPrice",System.Data.SqlDbType.Decimal));
			cmd.Parameters["@CostPrice"].Value=_CostPrice;
			cmd.Parameters.Add(new SqlParameter("@CustomerPrice",System.Data.SqlDbType.Decimal));
			cmd.Parameters["@CustomerPrice"].Value=_CustomerPrice;
			cmd.Parameters.Add(new SqlParameter("@SpecialPrice",System.Data.SqlDbType.Decimal));
			cmd.Parameters["@SpecialPrice"].Value=_SpecialPrice;
			cmd.Parameters.Add(new SqlParameter("@Qty",System.Data.SqlDbType.Int));
			cmd.Parameters["@Qty"].Value=_Qty;
			cmd.Parameters.Add(new SqlParameter("@Unit",System.Data.SqlDbType.NVarChar,10));
			cmd.Parameters["@Unit"].Value=_Unit;
			cmd.Parameters.Add(new SqlParameter("@Freight",System.Data.SqlDbType.Decimal));
			cmd.Parameters["@Freight"].Value=_Freight;
			cmd.Parameters.Add(new SqlParameter("@ImagePath",System.Data.SqlDbType.NVarChar,200));
			cmd.Parameters["@ImagePath"].Value=_ImagePath;
			cmd.Parameters.Add(new SqlParameter("@SortID",System.Data.SqlDbType.Int));
			cmd.Parameters["@SortID"].Value=_SortID;
			cmd.Parameters.Add(new SqlParameter("@Score",System.Data.SqlDbType.Int));
			cmd.Parameters["@Score"].Value=_Score;
			cmd.Parameters.Add(new SqlParameter("@IsSale",System.Data.SqlDbType.Bit));
			cmd.Parameters["@IsSale"].Value=_IsSale;
			cmd.Parameters.Add(new SqlParameter("@fk_Company",System.Data.SqlDbType.Int));
			cmd.Parameters["@fk_Company"].Value=_fk_Company;
			cmd.Parameters.Add(new SqlParameter("@CreateUser",System.Data.SqlDbType.Int));
			cmd.Parameters["@CreateUser"].Value=_CreateUser;
			cmd.Parameters.Add(new SqlParameter("@CreateDate",System.Data.SqlDbType.DateTime));
			cmd.Parameters["@CreateDate"].Value=_CreateDate;
			cmd.Parameters.Add(new SqlParameter("@ModifyUser",System.Data.SqlDbType.Int));
			cmd.Parameters["@ModifyUser"].Value=_ModifyUser;
			cmd.Parameters.Add(new SqlParameter("@ModifyDate",System.Data.SqlDbType.DateTime));
			cmd.Parameters["@ModifyDate"].Value=_ModifyDate;
			// The row is matched by the id argument, not by the pk_Product property. The parameter
			// is added last, but SQL Server binds parameters by name, so order does not matter.
			cmd.Parameters.Add(new SqlParameter("@pk_Product",System.Data.SqlDbType.Int));
			cmd.Parameters["@pk_Product"].Value=id;
			// If no row has this key, zero rows change and no error is raised. The returned count
			// is discarded.
			cmd.ExecuteNonQuery();
		}
		finally
		{
			cn.Close();
		}
	}
	#endregion
	
	#region 根据ID删除选中的相关表记录...
	/// <summary>
	/// 根据ID在数据表Product_List中删除该ID相应的记录
	/// </summary>
	/// <param name="id">ID</param>
	public void DeleteData(int id)
	{
		// The id is an int, so the only text added to the statement is its digits and an optional
		// minus sign. For example, id 7 gives "delete from Product_List where pk_Product=7".
		string strSql="delete from Product_List where pk_Product="+id.ToString();
		// This method opens no connection itself; the statement is handed to Sql.SqlQuery.
		Sql.SqlQuery(strSql);
	}

	#endregion

}
}
