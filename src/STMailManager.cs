/*
 * Holds pending mail and received mail in two singleton dictionaries keyed by mail id. Receiving a
 * mail moves it from the pending map to the received map and returns it, or logs an error and
 * returns null when the id is not pending.
 */
using System.Collections.Generic;
using UnityEngine;

public class STMailManager : STModelManager<STMailManager> {
	// メール一覧
	private Dictionary<int, STMail> _mailList = new Dictionary<int, STMail>();
	//受け取り済みメール一覧
	private Dictionary<int, STMail> _receivedMailList = new Dictionary<int, STMail>();

	// メール一覧 //
	public Dictionary<int, STMail> mailList {
		get { return _mailList; }
	}
	// 受け取り済みメール //
	public Dictionary<int, STMail> receivedMailList {
		get { return _receivedMailList; }
	}

	// クリアする //
	public void Clear() {
		_receivedMailList.Clear();
		_mailList.Clear();
	}
	// メールを登録する //
	public void AddMail(STMail mail) {
		// Registers with override, so a mail with an existing id replaces the earlier entry.
		Register(_mailList, mail.id, mail, true);
	}
	// 受け取り済みメールを登録する //
	public void AddReceivedLog(STMail mail) {
		Register(_receivedMailList, mail.id, mail, true);
	}
	// メール情報を取得する //
	public STMail FindMail(int mailID) {
		return FindByKey(_mailList, mailID, null);
	}

	/// <summary>
	/// メールを受け取る
	/// 正常：IDから取得したメールを返す、受け取り済みメールへ移行する
	/// 異常：nullを返す
	/// </summary>
	/// <param name="mailId">メールID</param>
	public STMail ReceiveMail(int mailId) {
		if (!_mailList.ContainsKey(mailId))
		{
			Debug.LogError("[ReceiveMail Failed] MailID not found.");
			return null;
		}
		STMail mail = _mailList[mailId];

		//受け取り済みメール一覧へ移行
		Register(_receivedMailList, mail.id, mail, true);
		_mailList.Remove(mailId);

		return mail;
	}
}
