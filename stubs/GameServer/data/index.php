{"primary": "chartboost", "secondary": "admob", "dailyView": "3"}
