{"MD5":"c681b92280c0af47931c110e7ac90ef8","Download":"http://localhost:8123/peldator/Resource.zip"}
