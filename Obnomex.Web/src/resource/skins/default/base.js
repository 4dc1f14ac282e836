// 基础函数
function $(id) {
	return document.getElementById(id);
}
