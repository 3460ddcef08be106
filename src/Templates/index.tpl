<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8">
<script src="jquery.js"></script>
</head>
<body>
$HtmlBody
<script>
$JavascriptBody
</script>
</body>
</html>
