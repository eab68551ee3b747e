<%@ Page Language="C#" Inherits="Default_MemberPhoto" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <meta name="viewport" content="width=device-width, initial-scale=1" />
    <title></title>
    <%= MainCss %>
    <script type="text/javascript">
        // the chosen picture goes into txtImage as a JPEG data URL
        function pickPhoto(input) {
            var reader = new FileReader();
            reader.onload = function () {
                var img = new Image();
                img.onload = function () {
                    var canvas = document.createElement('canvas');
                    canvas.width = img.width; canvas.height = img.height;
                    canvas.getContext('2d').drawImage(img, 0, 0);
                    document.getElementById('txtImage').value = canvas.toDataURL('image/jpeg');
                };
                img.src = reader.result;
            };
            reader.readAsDataURL(input.files[0]);
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <h3><a href="MemberDetail.aspx">&lt;</a> <asp:Label ID="lblTitle" runat="server" /></h3>
        <p><img src="<%= imgPhoto %>" alt="" style="width:100px" /></p>
        <p><input type="file" accept="image/*" onchange="pickPhoto(this)" /></p>
        <asp:TextBox ID="txtImage" runat="server" style="display:none" />
        <input type="submit" id="btnUploadFile" runat="server" value="上传" />
    </form>
</body>
</html>
