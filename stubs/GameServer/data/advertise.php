{"id": "7", "text": "Try our\nnew racing game!", "yes": "Download", "no": "Later", "link": "http://promo.example/go/7", "icon": "icon.png", "banner": ""}
