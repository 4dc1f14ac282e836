// 会员注册、登录
// 注册时检查 Email：0 可以使用，1 邀请函无效，2 已被注册
function checkEmail() {
	var x = new XMLHttpRequest();
	x.open("GET", "../service/user_action.aspx?Command=Validate&Email=" + encodeURIComponent($("email").value) + "&Code=" + encodeURIComponent($("Code").value), true);
	x.onreadystatechange = function () {
		if (x.readyState == 4) $("emailTip").innerHTML = { "1": "邀请函无效", "2": "该 Email 已被注册" }[x.responseText] || "";
	};
	x.send(null);
}
