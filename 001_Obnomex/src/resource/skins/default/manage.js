// 后台管理函数
function do_sort_add_ready(button, parentid) {
	location.href = "sort_detail.aspx?parentid=" + parentid;
}
