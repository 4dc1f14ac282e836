// 公共函数
// 会员名片：取 ajax_action.aspx?Command=User_Detail 的 HTML，显示在链接旁
function show_user_card(el, uid) {
	var card = $("user_card_" + uid);
	if (!card) {
		card = document.createElement("div");
		card.id = "user_card_" + uid;
		card.className = "user_card";
		card.style.position = "absolute";
		var xhr = new XMLHttpRequest();
		xhr.open("GET", "/web/service/ajax_action.aspx?Command=User_Detail&userid=" + uid, true);
		xhr.onreadystatechange = function() {
			if (xhr.readyState == 4 && xhr.status == 200) card.innerHTML = xhr.responseText;
		};
		xhr.send(null);
	}
	el.parentNode.insertBefore(card, el.nextSibling);
	card.style.display = "block";
}
function hide_user_card(uid) {
	var card = $("user_card_" + uid);
	if (card) card.style.display = "none";
}
