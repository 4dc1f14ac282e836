// 编辑器：正文框（name="content" 的 textarea）上方加插入图片、链接、多媒体的按钮，各打开一个对话框
var IWE_box = null;
function IWE_Open(page, box) {
	IWE_box = box;
	window.open("/web/personal/topic/" + page + ".aspx", "iwe", "width=720,height=520,scrollbars=yes");
}
window.addEventListener("load", function () {
	var boxes = document.getElementsByTagName("textarea");
	for (var i = 0; i < boxes.length; i++) if (boxes[i].name == "content") IWE_Bar(boxes[i]);
});
function IWE_Bar(box) {
	var bar = document.createElement("div"), items = [["getimage", "插入图片"], ["getlink", "插入链接"], ["getmedia", "插入多媒体"]];
	bar.className = "editor";
	for (var i = 0; i < items.length; i++) {
		var b = document.createElement("input");
		b.type = "button";
		b.value = items[i][1];
		b.onclick = (function (page) { return function () { IWE_Open(page, box); }; })(items[i][0]);
		bar.appendChild(b);
	}
	box.parentNode.insertBefore(bar, box);
}

// 对话框：列表取自 ajax_action.aspx，搜索词在 searchkey，页码在 _pageid
function IWE_List(command) {
	var xhr = new XMLHttpRequest();
	xhr.open("GET", "/web/service/ajax_action.aspx?Command=" + command + "&searchkey=" + encodeURIComponent($("searchkey").value) + "&PageID=" + $("_pageid").value, true);
	xhr.onreadystatechange = function () {
		if (xhr.readyState == 4) $("_list").innerHTML = xhr.responseText;
	};
	xhr.send(null);
}
var IWE_link = "file";
function IWE_Image_Get_Files() { IWE_List("Editor_Images"); }
function IWE_Link_Get_Files() { IWE_link = "file"; IWE_List("Editor_Files"); }
function IWE_Link_Get_Topics() { IWE_link = "topic"; IWE_List("Editor_Topics"); }
function IWE_Media_Get_Files() { IWE_List("Editor_Medias"); }
function sc_select_state(box) {
	box.parentNode.classList.toggle("selected", box.checked);
}

// 对话框：把选中项的 HTML 插入打开它的正文框的光标处，并勾选 HTML
function IWE_Insert(name, format) {
	var html = "", boxes = document.getElementsByName(name), box = window.opener ? window.opener.IWE_box : null;
	for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) html += format(boxes[i]);
	if (box && html != "") {
		box.value = box.value.substring(0, box.selectionStart) + html + box.value.substring(box.selectionEnd);
		if (box.form && box.form.ishtml) box.form.ishtml.checked = true;
	}
	window.close();
}
function IWE_Image_Insert() {
	IWE_Insert("Image", function (b) { return "<img src=\"" + b.value + "\" alt=\"\" />"; });
}
function IWE_Link_Insert() {
	var url = IWE_link == "file" ? "/web/file/download.aspx?fileid=" : "/web/topic/detail.aspx?topicid=";
	IWE_Insert("Link", function (b) { return "<a href=\"" + url + b.value + "\">" + b.title + "</a>"; });
}
function IWE_Media_Insert() {
	IWE_Insert("Media", function (b) { return "<embed src=\"/web/file/download.aspx?fileid=" + b.value + "\" autostart=\"false\"></embed>"; });
}
