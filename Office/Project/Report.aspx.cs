/*
 * Builds a project report page with four project counts, two ECharts charts drawn by an inline
 * script, and a day-by-month table of project start counts for the current year. Page_Load runs
 * everything once, on first load. CreateChart queries per-day Customer_Follow counts for the
 * current Monday-to-Sunday week and the five most common project types, then writes them into
 * JavaScript. GridBind rebuilds the grid columns and binds the table from GetDT, which asks
 * GetData for each of 31 days in each of 12 months, one count query per cell.
 */
using System;
using System.Data;
using System.Text;
using System.Web.Security;
using SolneLia.Api.UI;
using SolneLia.Api.Text;
using SolneLia.Office;

public partial class Project_Report : MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Total project count first, then counts for status IDs 0, 1 and 2.
            Label1.Text = Sql.GetResultCount("Project_List", "1=1").ToString();
            Label2.Text = Sql.GetResultCount("Project_List", "StatusID=0").ToString();
            Label3.Text = Sql.GetResultCount("Project_List", "StatusID=1").ToString();
            Label4.Text = Sql.GetResultCount("Project_List", "StatusID=2").ToString();
            ChartDiv.InnerHtml = CreateChart();
            GridBind();
            this.Title = "项目报表";
        }
    }

    private string CreateChart()
    {
        StringBuilder sb = new StringBuilder();
        DateTime Now = DateTime.Now;
        // DayOfWeek numbers Sunday as 0, and mapping it to 7 makes the week run Monday to Sunday.
        // On a Wednesday, for example, WeekNow is 3, so offsets -2 to +4 cover Monday through
        // Sunday of the same week.
        int WeekNow = (int)Now.DayOfWeek;
        if (WeekNow == 0)
        {
            WeekNow = 7;
        }
        //周一
        string table = "Customer_Follow";
        // Each day is counted from 00:00:00 to 23:59:59 of that date, and days after today are
        // still queried.
        string where = "CreateDate>='" + Now.AddDays( -WeekNow+1).ToString("yyyy-MM-dd") + " 00:00:00' and CreateDate<='" + Now.AddDays(-WeekNow + 1).ToString("yyyy-MM-dd") + " 23:59:59'";
        string data1 = Sql.GetResultCount(table, where).ToString();
        //周二
        where = "CreateDate>='" + Now.AddDays(-WeekNow + 2).ToString("yyyy-MM-dd") + " 00:00:00' and CreateDate<='" + Now.AddDays(-WeekNow + 2).ToString("yyyy-MM-dd") + " 23:59:59'";
        string data2 = Sql.GetResultCount(table, where).ToString();
        //周三
        where = "CreateDate>='" + Now.AddDays(-WeekNow + 3).ToString("yyyy-MM-dd") + " 00:00:00' and CreateDate<='" + Now.AddDays(-WeekNow + 3).ToString("yyyy-MM-dd") + " 23:59:59'";
        string data3 = Sql.GetResultCount(table, where).ToString();
        //周四
        where = "CreateDate>='" + Now.AddDays(-WeekNow + 4).ToString("yyyy-MM-dd") + " 00:00:00' and CreateDate<='" + Now.AddDays(-WeekNow + 4).ToString("yyyy-MM-dd") + " 23:59:59'";
        string data4 = Sql.GetResultCount(table, where).ToString();
        //周五
        where = "CreateDate>='" + Now.AddDays(-WeekNow + 5).ToString("yyyy-MM-dd") + " 00:00:00' and CreateDate<='" + Now.AddDays(-WeekNow + 5).ToString("yyyy-MM-dd") + " 23:59:59'";
        string data5 = Sql.GetResultCount(table, where).ToString();
        //周六
        where = "CreateDate>='" + Now.AddDays(-WeekNow + 6).ToString("yyyy-MM-dd") + " 00:00:00' and CreateDate<='" + Now.AddDays(-WeekNow + 6).ToString("yyyy-MM-dd") + " 23:59:59'";
        string data6 = Sql.GetResultCount(table, where).ToString();
        //周日
        where = "CreateDate>='" + Now.AddDays(-WeekNow + 7).ToString("yyyy-MM-dd") + " 00:00:00' and CreateDate<='" + Now.AddDays(-WeekNow + 7).ToString("yyyy-MM-dd") + " 23:59:59'";
        string data7 = Sql.GetResultCount(table, where).ToString();
        string name5 = "";
        string value5 = "";
        //按按类型统计
        DataTable dt = Sql.SqlQueryDS("select top 5 TypeID,COUNT(*) as Counter from Project_List group by TypeID order by Counter desc").Tables[0];
        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string typeName = SolneLia.Office.Sys.TypeID.GetTypeName("Project_List", dt.Rows[i]["TypeID"].ToString(), "CHS");
                // Types with no name in the lookup get the fallback label 其它.
                if (typeName == "")
                {
                    typeName = "其它";
                }
                // name5 becomes the body of a JavaScript array of quoted names, and value5 a list
                // of {value, name} objects for the pie. Each entry ends with a comma that is cut
                // below.
                name5 = name5 + "'" + typeName + "',";
                value5 = value5 + "{ value: " + dt.Rows[i]["Counter"].ToString() + ", name: '" + typeName + "' },";
            }
        }
        // With no type rows, both strings stay empty and the pie gets empty arrays.
        if (name5.Length > 1 && value5.Length > 1)
        {
            name5 = name5.Substring(0, name5.Length - 1);
            value5 = value5.Substring(0, value5.Length - 1);
        }
        // The script loads echarts.min.js from ../js and needs elements with ids chart3 and chart4
        // in the page markup.
        sb.Append("<script type=\"text/javascript\" src=\"../js/echarts.min.js\"></script>");
        sb.Append("<script type=\"text/javascript\">");
        //柱状图
        sb.Append("var dom1 = document.getElementById(\"chart3\");");
        sb.Append("var myChart1 = echarts.init(dom1);");
        sb.Append("var app = {};");
        sb.Append("option = null;");
        sb.Append("option = {");
        sb.Append("title : {");
        sb.Append("text: '周跟进统计',");
        sb.Append("x:'center'");
        sb.Append("},");
        sb.Append("xAxis: {");
        sb.Append("type: 'category',");
        sb.Append("data: ['周一', '周二', '周三', '周四', '周五', '周六', '周日']");
        sb.Append("},");
        sb.Append("yAxis: {");
        sb.Append("type: 'value'");
        sb.Append("},");
        sb.Append("series: [{");
        sb.Append("data: [" + data1 + ", " + data2 + ", " + data3 + ", " + data4 + ", " + data5 + ", " + data6 + ", " + data7 + "],");
        sb.Append("type: 'line',");
        sb.Append("smooth: true,");
        sb.Append("areaStyle: {}");
        sb.Append("}]");
        sb.Append("};");
        sb.Append(";");
        sb.Append("if (option && typeof option === \"object\") {");
        // setOption runs before option is reassigned for the pie, so each chart gets its own
        // configuration even though both share the global option variable.
        sb.Append("myChart1.setOption(option, true);");
        sb.Append("}");
        //饼图
        sb.Append("var dom4 = document.getElementById(\"chart4\");");
        sb.Append("var myChart4 = echarts.init(dom4);");
        sb.Append("var app = {};");
        sb.Append("option = null;");
        sb.Append("option = {");
        sb.Append("title : {");
        sb.Append("text: '项目类型统计',");
        sb.Append("x:'center'");
        sb.Append("},");
        sb.Append("tooltip : {");
        sb.Append("trigger: 'item',");
        sb.Append("formatter: \"{a} <br/>{b} : {c} ({d}%)\"");
        sb.Append("},");
        sb.Append("legend: {");
        sb.Append("orient: 'vertical',");
        sb.Append("left: 'left',");
        sb.Append("data: [" + name5 + "]");
        sb.Append("},");
        sb.Append("series : [");
        sb.Append("{");
        sb.Append("name: '项目类型',");
        sb.Append("type: 'pie',");
        sb.Append("radius : '55%',");
        sb.Append("center: ['50%', '60%'],");
        sb.Append("data:[");
        sb.Append(value5);
        sb.Append("],");
        sb.Append("itemStyle: {");
        sb.Append("emphasis: {");
        sb.Append("shadowBlur: 10,");
        sb.Append("shadowOffsetX: 0,");
        sb.Append("shadowColor: 'rgba(0, 0, 0, 0.5)'");
        sb.Append("}");
        sb.Append("}");
        sb.Append("}");
        sb.Append("]");
        sb.Append("};");
        sb.Append(";");
        sb.Append("if (option && typeof option === \"object\") {");
        sb.Append("myChart4.setOption(option, true);");
        sb.Append("}");
        sb.Append("</script>");
        return sb.ToString();
    }

    private void GridBind()
    {
        // Columns are cleared first so repeated calls do not stack duplicates. The M1..M12 field
        // names must match the columns that GetDT creates.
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
        dt.Columns.Add("Date");
        for (int i = 1; i < 13; i++)
        {
            dt.Columns.Add("M" + i.ToString());
        }
        // Every month gets 31 rows, so 372 cells are computed, each with its own query.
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

    private string GetData(string m, string d)
    {
        string rtn = string.Empty;
        try
        {
            // Days that do not exist in a month, such as day 30 of month 2 or day 31 of month 4,
            // fail to parse and show "-----". Any other exception in the count query also ends in
            // that placeholder.
            DateTime dtime = DateTime.Parse(DateTime.Now.Year.ToString() + "-" + m + "-" + d);
            rtn = Sql.GetResultCount("Project_List", "StartDate >='" + dtime.ToString("yyyy-MM-dd") + " 00:00:00' and StartDate <='" + dtime.ToString("yyyy-MM-dd") + " 23:59:59'").ToString();
            // Zero counts become blank cells.
            if (rtn == "0")
            {
                rtn = "";
            }
        }
        catch
        {
            rtn = "-----";
        }
        return rtn;
    }
}
