/*
 * Builds a customer-service report page that counts Service_List records for the current year. On
 * first load, CreateNav reads the type query string and seeds the shared where filter, and
 * CreateChart and GridBind then reuse it, so the call order in Page_Load matters. CreateChart
 * emits ECharts script for a monthly line chart and a per-type pie chart. GridBind fills a
 * day-by-month grid of counts through GetDT and GetData. Page_Load then adds a whole-year range to
 * where for four summary labels, and every count comes from SolneLia.Office.Sql.GetResultCount
 * with a concatenated SQL condition.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using SolneLia.Api.UI;

public partial class Service_Report : MyPage
{
    /// <summary>
    /// SQL condition shared by the counts on this page. CreateNav starts it with a bare predicate
    /// (TypeID=0, TypeID=1 or 1=1), so later code appends fragments that begin with " and ".
    /// </summary>
    private string where = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            lblNav.Text = CreateNav();
            //加载echarts模块
            ChartDiv.InnerHtml = CreateChart();
            //加载数据报表信息
            GridBind();

            //基本数据运算
            DateTime date = DateTime.Now;
            where += " and CreateDate >='" + date.Year + "-1-1 00:00:00' and CreateDate <='" + date.Year + "-12-31 23:59:59' ";

            // The year range is added only after the chart and grid were built, so it narrows just
            // these four labels. With no type parameter, where reads " 1=1  and CreateDate >=...".
            Label1.Text = SolneLia.Office.Sql.GetResultCount("Service_List", @where).ToString();
            // The status counts for 0, 1 and 2 put their predicate before where. This works
            // because where begins with its own predicate rather than with "and".
            Label2.Text = SolneLia.Office.Sql.GetResultCount("Service_List", "StatusID=0 and " + @where).ToString();
            Label3.Text = SolneLia.Office.Sql.GetResultCount("Service_List", "StatusID=1 and " + @where).ToString();
            Label4.Text = SolneLia.Office.Sql.GetResultCount("Service_List", "StatusID=2 and " + @where).ToString();

            //设置标题
            this.Title = "客服报表";
        }
    }

    private string CreateNav()
    {
        StringBuilder str = new StringBuilder();

        string c1 = "";
        string c2 = "";
        string c3 = "";
        // Only type "0" selects TypeID=0. Any other value that is present, not just "1", selects
        // TypeID=1, and a missing parameter matches all records. The matching c1, c2 or c3 gets
        // the highlight class.
        if (Request.QueryString["type"] != null)
        {
            if (Request.QueryString["type"] == "0")
            {
                where += " TypeID=0 ";
                c2 = "class=\"label label-warning\"";
            }
            else
            {
                where += " TypeID=1 ";
                c3 = "class=\"label label-warning\"";
            }
        }
        else
        {
            where += " 1=1 ";
            c1 = "class=\"label label-warning\"";
        }

        // The active parameter is URL-encoded and carried into all three links, so switching type
        // keeps it.
        string active = HttpUtility.UrlEncode(Request.QueryString["active"]);

        str.Append("<a href=\"Report.aspx?active=" + active + "\" " + c1 + " style=\"margin:0 5px; font-size:12pt; margin-left:10px\">全部</a>");
        str.Append("<a href=\"Report.aspx?type=0&active=" + active + "\" " + c2 + " style=\"margin:0 5px; font-size:12pt\">售后</a>");
        str.Append("<a href=\"Report.aspx?type=1&active=" + active + "\" " + c3 + " style=\"margin:0 5px; font-size:12pt\">投诉</a>");

        return str.ToString();
    }

    private string CreateChart()
    {
        StringBuilder str = new StringBuilder();          //用于拼接折线图字符
        string data1 = "";                               //data值
        DateTime date = DateTime.Now;                //现在的时间


        str.Append("<script type=\"text/javascript\" src=\"../js/echarts.min.js\"></script>");

        //加载算法实现交互部分
        str.Append("<script type=\"text/javascript\">");
        //第一个图表模块
        #region  第一份模块代码，用于实现折线图

        data1 = "data: [";

        // One count is taken per month, 1 through 12. For i=3 the range runs from "yyyy-3-1
        // 00:00:00" to month 3's last day at 23:59:59, which LastDayOfMonth supplies.
        for (int i = 1; i < 13; i++ )
        {
            //设置查询时间段
            string time = date.ToString("yyyy") + "-" + i.ToString() + "-1 00:00:00";
            DateTime lastMos = LastDayOfMonth(DateTime.Parse(time));
            string later = lastMos.ToString("yyyy-MM-dd") + " 23:59:59";

            //获取相应的数
            data1 += (SolneLia.Office.Sql.GetResultCount("Service_List", @where + " and CreateDate>='" + time + "' and CreateDate<='" + later + "'")).ToString() + ",";

        }
        // The loop always adds twelve values, so a trailing comma is always there to remove.
        data1 = data1.Substring(0, data1.Length - 1);   //除去最后一个“，”
        data1 += "]";                      //补齐后面“]”

        #endregion
        //第二个图表模块
        #region    第二份模块代码，用于实现饼状图

        string cname = "";      //lenged显示内容
        string cvalue = "";     //饼状图装载数据
        // The pie query uses its own current-year range and does not read where, so it covers
        // every type whatever the type parameter is. It keeps at most the five TypeIDs with the
        // most records.
        DateTime dd = DateTime.Now;
        //创建一个临时表，存储属类链接库数据
        DataTable dataType = SolneLia.Office.Sql.SqlQueryDS("select top 5 TypeID,COUNT(*) as Counter from Service_List where CreateDate >='" + dd.Year + "-1-1 00:00:00' and CreateDate <='" + dd.Year + "-12-31 23:59:59' group by TypeID order by Counter desc").Tables[0];

        if (dataType.Rows.Count > 0)
        {
            for (int i = 0; i < dataType.Rows.Count; i++)
            {
                string name = SolneLia.Office.Sys.TypeID.GetTypeName("Service_List", dataType.Rows[i]["TypeID"].ToString(), "CHS");
                // When the type-name lookup returns an empty string, the type is labelled 其它 in
                // both the legend and the slice.
                if (name == "")
                {
                    name = "其它";
                }
                cname += "'" + name + "',";
                cvalue += "{ value: " + dataType.Rows[i]["Counter"].ToString()+ ", name: '"+name+"' },";

            }

        }
        // Trailing commas are cut only when rows were found. With no rows, both strings stay empty
        // and the pie gets empty legend and data arrays.
        if (cname.Length > 1 && cvalue.Length > 1)
        {
            cname = cname.Substring(0, cname.Length - 1);
            cvalue = cvalue.Substring(0, cvalue.Length - 1);
        }
        #endregion

        //第一份图模块实现代码，渲染部分
        #region  第一份图模块实现代码，渲染部分
        str.Append("var dom1 = document.getElementById(\"chart3\");");
        // Both charts assign the same page-level option variable. Each chart calls setOption right
        // after its option is built, before the next block resets option to null and rebuilds it.
        str.Append("var myChart1 = echarts.init(dom1);");
        str.Append("var app = {};");
        str.Append("option = null;");
        str.Append("option = {");

        str.Append("title : {");
        str.Append("text: '年度客服统计',");
        str.Append("x:'center'");
        str.Append("},");

        str.Append("xAxis: {");
        str.Append("type: 'category',");
        // The category labels 1 to 12 line up by position with the twelve monthly values in data1.
        str.Append("data: ['1', '2', '3', '4', '5', '6', '7', '8', '9', '10', '11', '12']");
        str.Append("},");
        str.Append("yAxis: {");
        str.Append("type: 'value'");
        str.Append("},");
        str.Append("series: [{");
        // data1 already holds the "data: [...]" key and array, so only a separating comma is added
        // here.
        str.Append(data1 + ",");
        str.Append("type: 'line',");
        str.Append("smooth: true,");
        str.Append("areaStyle: {}");
        str.Append("}]");
        str.Append("};");
        str.Append(";");
        str.Append("if (option && typeof option === \"object\") {");
        str.Append("myChart1.setOption(option, true);");
        str.Append("}");

        #endregion


        //第二份图模块实现代码，渲染部分
        #region  第二份图模块实现代码，渲染部分

        str.Append("var dom4 = document.getElementById(\"chart4\");");
        str.Append("var myChart4 = echarts.init(dom4);");
        str.Append("var app = {};");
        str.Append("option = null;");
        str.Append("option = {");
        str.Append("title : {");
        str.Append("text: '占比统计',");
        str.Append("x:'center'");
        str.Append("},");
        str.Append("tooltip : {");
        str.Append("trigger: 'item',");
        // In this ECharts item formatter, {a} is the series name, {b} the type name, {c} the count
        // and {d} its percentage.
        str.Append("formatter: \"{a} <br/>{b} : {c} ({d}%)\"");
        str.Append("},");
        str.Append("legend: {");
        str.Append("orient: 'vertical',");
        str.Append("left: 'left',");
        str.Append("data: [" + cname + "]");
        str.Append("},");
        str.Append("series : [");
        str.Append("{");
        str.Append("name: '占比统计',");
        str.Append("type: 'pie',");
        str.Append("radius : '55%',");
        str.Append("center: ['50%', '60%'],");
        str.Append("data:[");
        str.Append(cvalue);
        str.Append("],");
        str.Append("itemStyle: {");
        str.Append("emphasis: {");
        str.Append("shadowBlur: 10,");
        str.Append("shadowOffsetX: 0,");
        str.Append("shadowColor: 'rgba(0, 0, 0, 0.5)'");
        str.Append("}");
        str.Append("}");
        str.Append("}");
        str.Append("]");
        str.Append("};");
        str.Append(";");
        str.Append("if (option && typeof option === \"object\") {");
        str.Append("myChart4.setOption(option, true);");
        str.Append("}");



        #endregion


        //结束JS编译部分
        str.Append("</script>");
        return str.ToString();
    }

    private void GridBind()
    {
        // Columns are cleared before they are added, so binding again does not duplicate them. The
        // M1 to M12 field names must match the columns created in GetDT.
        GridView1.Columns.Clear();
        AdminGridView.AddGridColumn(GridView1, "Date", "日期", "", "");
        for (int i = 1; i < 13; i++)
        {
            AdminGridView.AddGridColumn(GridView1, "M" + i.ToString(), i.ToString() + "月", "report", "report");
        }

        GridView1.DataSource = GetDT();
        GridView1.DataBind();
    }

    public DataTable GetDT()
    {
        DataTable dt = new DataTable();
        dt.Columns.Add("Date");//日期
        for (int i = 1; i < 13; i++)
        {
            dt.Columns.Add("M" + i.ToString());//月份
        }

        // The table always has 31 rows by 12 months, so GetData runs 372 times and issues one
        // count query each time. Days a month lacks are handled inside GetData.
        for (int i = 1; i < 32; i++)
        {
            DataRow dr = dt.NewRow();
            dr["Date"] = i.ToString() + "日";
            for (int j = 1; j < 13; j++)
            {
                dr["M" + j.ToString()] = GetData(j.ToString(), i.ToString());
            }
            dt.Rows.Add(dr);
        }

        return dt;
    }

    //获取数据
    private string GetData(string m,string d)
    {
        string c = string.Empty;
        try
        {
            // Parsing fails for days a month does not have, such as m "2" with d "30", and the
            // catch then shows dashes in that cell.
            DateTime date = DateTime.Parse(DateTime.Now.Year + "-" + m + "-" + d);

            c = SolneLia.Office.Sql.GetResultCount("Service_List", @where + " and CreateDate >='" + date.ToString("yyyy-MM-dd") + " 00:00:00' and CreateDate <='" + date.ToString("yyyy-MM-dd") + " 23:59:59'").ToString();//售后服务数据
            // Zero counts are blanked, so only days with records show a number.
            if (c == "0")
            {
                c = "";//数字为零就让显示为空
            }
        }
        catch
        {
            c = "-----";//错误返还
        }
        return c;
    }

    // 计算当月最后一天
    private DateTime LastDayOfMonth(DateTime datetime)
    {
        // For an input on day 15, AddDays(-14) reaches day 1. Adding one month and then
        // subtracting one day gives the last day of the input's month, whatever its length.
        DateTime firstDayThisMonth = datetime.AddDays(-(datetime.Day - 1));
        return firstDayThisMonth.AddMonths(1).AddDays(-1);
    }
}
