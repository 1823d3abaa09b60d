CREATE TABLE IF NOT EXISTS chapter_table (id INTEGER PRIMARY KEY, name TEXT);
CREATE TABLE IF NOT EXISTS subchapter_table (id INTEGER PRIMARY KEY, chapter INTEGER, name TEXT, is_pay INTEGER, product_id TEXT, is_active INTEGER NOT NULL DEFAULT 1);
CREATE TABLE IF NOT EXISTS author_table (id INTEGER PRIMARY KEY, name TEXT);
CREATE TABLE IF NOT EXISTS music_table (id INTEGER PRIMARY KEY, subchapter INTEGER, name TEXT, author INTEGER, filename TEXT, length REAL, bpm REAL, preview_start REAL, preview_end REAL, cover_image TEXT, "order" INTEGER, beat INTEGER, display_bpm REAL DEFAULT 0, is_active INTEGER NOT NULL DEFAULT 1);
CREATE TABLE IF NOT EXISTS score_table (id INTEGER PRIMARY KEY, music INTEGER, difficulty TEXT, level INTEGER);
CREATE TABLE IF NOT EXISTS user_table (id INTEGER PRIMARY KEY, username TEXT, email TEXT, nickname TEXT, rank INTEGER, playcount INTEGER, is_firstplay INTEGER, is_payed_ads_hide INTEGER DEFAULT 0);
CREATE TABLE IF NOT EXISTS user_score_table (id INTEGER PRIMARY KEY, score INTEGER, high_score INTEGER, high_rank TEXT, is_fullcombo INTEGER, is_allperfect INTEGER);
CREATE TABLE IF NOT EXISTS user_payment_table (id INTEGER PRIMARY KEY, subchapter INTEGER);
CREATE TABLE IF NOT EXISTS user_playlog_table (id INTEGER PRIMARY KEY, music INTEGER, score INTEGER, play_score INTEGER, combo_count INTEGER, perfect_count INTEGER, great_count INTEGER, miss_count INTEGER, is_fullcombo INTEGER, is_allperfect INTEGER, rank TEXT);
