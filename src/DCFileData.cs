using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// #dclog#
/// 로컬 텍스트 파일에 저장할 기본 데이터 클래스.
/// 상속하여 body 를 정의해 주어야 한다. 
/// 파일 매니지는 업데이트의 기준을 파일 버젼으로 함. 버젼을 올리려면 파일 내에 image자원이 같이 업로드 되어야 함.
/// 무결성 체크는 하지 않음.
/// </summary>
[Serializable]
public class DCFileData
{
    //파일의 버젼
    public Version version;

    //텍스트 파일명(확장자 제외)
    public string fileName;

    //텍스트 파일 버젼 업데이트 관리 방식
    public DCFileVersionControlType versionControlType;

    //파일 데이터의 수집 시간
    public DateTime readTime;

    //파일 데이터의 저장 시간
    public DateTime writeTime;

    //파일의 본문. IDictionary<IDictionary<>> 형태를 권장. 이 때 파일의 버젼 관리 방식을 overwrite 로 지정할 경우 업데이트 기준이 지정되지 않아 데이터의 결함이 발생 할 수 있으므로 주의한다.
    public object fileBody;

    /// <summary>
    /// Initializes a new instance of the <see cref="DCFileData"/> class.
    /// </summary>
    public DCFileData() { }

    /// <summary>
    /// Initializes a new instance of the <see cref="DCFileData"/> class.
    /// </summary>
    /// <param name="ver">Ver.</param>
    /// <param name="name">Name.</param>
    public DCFileData(Version ver, string name)
    {
        version = ver;
        fileName = name;
        versionControlType = DCFileVersionControlType.noControl;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DCFileData"/> class.
    /// </summary>
    /// <param name="name">Name.</param>
    public DCFileData(string name)
    {
        version = new Version(0, 0, 0);
        fileName = name;
        versionControlType = DCFileVersionControlType.noControl;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DCFileData"/> class.
    /// </summary>
    /// <param name="ver">Ver.</param>
    /// <param name="name">Name.</param>
    /// <param name="cType">C type.</param>
    public DCFileData(Version ver, string name, DCFileVersionControlType cType)
    {
        version = ver;
        fileName = name;
        versionControlType = cType;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DCFileData"/> class.
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="cType">C type.</param>
    public DCFileData(string name, DCFileVersionControlType cType)
    {
        version = new Version(0, 0, 0);
        fileName = name;
        versionControlType = cType;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DCFileData"/> class.
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="body">Body.</param>
    public DCFileData(string name, object body)
    {
        version = new Version(0, 0, 0);
        fileName = name;
        versionControlType = DCFileVersionControlType.noControl;
        fileBody = body;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DCFileData"/> class.
    /// </summary>
    /// <param name="ver">Ver.</param>
    /// <param name="name">Name.</param>
    /// <param name="cType">C type.</param>
    /// <param name="body">Body.</param>
    public DCFileData(Version ver, string name, DCFileVersionControlType cType, object body)
    {
        version = ver;
        fileName = name;
        versionControlType = cType;
        fileBody = body;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DCFileData"/> class.
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="cType">C type.</param>
    /// <param name="body">Body.</param>
    public DCFileData(string name, DCFileVersionControlType cType, object body)
    {
        version = new Version(0, 0, 0);
        fileName = name;
        versionControlType = cType;
        fileBody = body;
    }

    public object FileBody
    {
        get
        {
            return fileBody;
        }
        set
        {
            fileBody = value;
        }
    }

    //파일 버젼 업데이트시 버젼의 기준이 되는 데이터를 병합
    /// <summary>
    /// Versions the control.
    /// </summary>
    /// <param name="newVersion">New version.</param>
    public virtual void versionControl(DCFileData newVersion)
    {
        // Merging happens only when both bodies exist and have the same runtime type; otherwise
        // the body and the version number both stay as they are.
        if (newVersion != null && fileBody != null && newVersion.FileBody != null && fileBody.GetType() == newVersion.FileBody.GetType())
        {
            // The incoming file's control type decides the merge, not this file's own type.
            switch (newVersion.versionControlType)
            {
                case DCFileVersionControlType.DCDefault:
                case DCFileVersionControlType.noControl:
                    // DCDefault and noControl return before the version assignment, so the stored
                    // version is kept as well as the body.
                    return;
                case DCFileVersionControlType.overwrite:
                    versionControlOverwrite(newVersion.fileBody);
                    break;
                case DCFileVersionControlType.append:
                    versionControlAppend(newVersion.fileBody);
                    break;
                case DCFileVersionControlType.update:
                    versionControlUpdate(newVersion.fileBody);
                    break;
            }
            // The version advances after any overwrite, append or update branch, even when that
            // branch changed nothing for its body type.
            version = newVersion.version;
        }
    }

    /// <summary>
    /// Versions the control overwrite.
    /// </summary>
    /// <param name="newBody">New body.</param>
    private void versionControlOverwrite(object newBody)
    {
        fileBody = newBody;
    }

    /// <summary>
    /// Versions the control append.
    /// </summary>
    /// <param name="newBody">New body.</param>
    private void versionControlAppend(object newBody)
    {
        // The exact-type checks mean a subclass of Hashtable or Dictionary matches neither branch,
        // so it is left unchanged while the version still advances.
        if (fileBody.GetType() == typeof(Hashtable))
        {
            hashtableVersionAppend(fileBody as Hashtable, newBody as Hashtable);
        }
        if (fileBody.GetType() == typeof(Dictionary<string, Hashtable>))
        {
            dicHashtableVersionAppend(fileBody as Dictionary<string, Hashtable>, newBody as Dictionary<string, Hashtable>);
        }
    }

    /// <summary>
    /// Versions the control update.
    /// </summary>
    /// <param name="newBody">New body.</param>
    private void versionControlUpdate(object newBody)
    {
        if (fileBody.GetType() == typeof(Hashtable))
        {
            hashtableVersionUpdate(fileBody as Hashtable, newBody as Hashtable);
        }
        if (fileBody.GetType() == typeof(Dictionary<string, Hashtable>))
        {
            dicHashtableVersionUpdata(fileBody as Dictionary<string, Hashtable>, newBody as Dictionary<string, Hashtable>);
        }
    }

    /// <summary>
    /// Hashtables the version append.
    /// </summary>
    /// <param name="oldData">Old data.</param>
    /// <param name="newData">New data.</param>
    private void hashtableVersionAppend(Hashtable oldData, Hashtable newData)
    {
        // Append only adds keys that are missing and never replaces existing values, so values the
        // player saved survive. For example, old {a:1} and new {a:9, b:2} give {a:1, b:2}.
        if (oldData != null && newData != null)
        {
            // Keys are cast to string, so a non-string key in the new data throws an
            // InvalidCastException.
            foreach (string key in newData.Keys)
            {
                if (!oldData.ContainsKey(key))
                {
                    oldData[key] = newData[key];
                }
            }
        }
    }

    /// <summary>
    /// Hashtables the version update.
    /// </summary>
    /// <param name="oldData">Old data.</param>
    /// <param name="newData">New data.</param>
    public void hashtableVersionUpdate(Hashtable oldData, Hashtable newData)
    {
        // Keys are gathered into a list first because removing from a Hashtable while enumerating
        // its Keys would throw.
        List<string> removeKeyList = new List<string>();
        if (oldData != null && newData != null)
        {
            // Update means append, then prune. For example, old {a:1, c:3} and new {a:9, b:2} give
            // {a:1, b:2}.
            foreach (string key in newData.Keys)
            {
                if (!oldData.ContainsKey(key))
                {
                    oldData[key] = newData[key];
                }
            }
            foreach (string key in oldData.Keys)
            {
                if (!newData.ContainsKey(key))
                {
                    removeKeyList.Add(key);
                }

            }
            foreach (string key in removeKeyList)
            {
                oldData.Remove(key);
            }
            removeKeyList.Clear();
        }
    }

    /// <summary>
    /// Dics the hashtable version append.
    /// </summary>
    /// <param name="oldData">Old data.</param>
    /// <param name="newData">New data.</param>
    private void dicHashtableVersionAppend(Dictionary<string, Hashtable> oldData, Dictionary<string, Hashtable> newData)
    {
        // Unlike the Hashtable helpers, this has no null guard, so a null dictionary on either
        // side throws.
        foreach (string key in newData.Keys)
        {
            if (oldData.ContainsKey(key))
            {
                // A key present on both sides is merged one level down, so nested entries are
                // appended rather than the inner table being replaced.
                hashtableVersionAppend(oldData[key], newData[key]);
            }
            else
            {
                // The inner Hashtable is shared by reference with the new data, not copied.
                oldData[key] = newData[key];
            }
        }
    }

    /// <summary>
    /// Dics the hashtable version updata.
    /// </summary>
    /// <param name="oldData">Old data.</param>
    /// <param name="newData">New data.</param>
    private void dicHashtableVersionUpdata(Dictionary<string, Hashtable> oldData, Dictionary<string, Hashtable> newData)
    {
        // Appending first guarantees every key in newData exists in oldData before pruning and the
        // nested update run.
        dicHashtableVersionAppend(oldData, newData);
        List<string> removeKeyList = new List<string>();

        foreach (string key in oldData.Keys)
        {
            if (!newData.ContainsKey(key))
            {
                removeKeyList.Add(key);
            }
            else
            {
                // The nested update runs while oldData.Keys is being enumerated; it changes only
                // the inner tables, not this dictionary's keys.
                hashtableVersionUpdate(oldData[key], newData[key]);
            }
        }
        foreach (string key in removeKeyList)
        {
            oldData.Remove(key);
        }
    }
}
