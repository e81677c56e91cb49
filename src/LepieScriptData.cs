using System;

//레피의 대사 (한국어 , 영어)
[Serializable]
public class LepieScriptData
{
    public string script_k;
    public string script_e;
}
