/*
 * Public-field containers: a username, a password and a list of BackupScore entries, each with
 * score id, high score, rank and a full-combo flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackupScoreModel
{
	public string username;
	public string password;
	public List<BackupScore> backupScores;
}

public class BackupScore
{
	public int score_id;
	public int high_score;
	public string rank;
	public bool is_fullcombo;
}
