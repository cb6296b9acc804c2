/*
 * Holds a picture's details as string properties over private fields, with no validation or
 * conversion, so sizes, counts and times all stay as text. Setting one property never changes
 * another, and whatever reads or fills these objects does all parsing itself.
 */
using System;

public class PictrueData
{
    /// <summary>
    /// The constructor sets nothing, so every property starts null.
    /// </summary>
    public PictrueData()
    {

    }

    string id;

    public string Id
    {
        get { return id; }
        set { id = value; }
    }
    string author;

    public string Author
    {
        get { return author; }
        set { author = value; }
    }
    string userId;

    public string UserId
    {
        get { return userId; }
        set { userId = value; }
    }
    string url;

    public string Url
    {
        get { return url; }
        set { url = value; }
    }
    string title;

    public string Title
    {
        get { return title; }
        set { title = value; }
    }
    /// <summary>
    /// Width and Height are separate strings from PixelWidth and PixelHeight; nothing here converts
    /// between them.
    /// </summary>
    string width;

    public string Width
    {
        get { return width; }
        set { width = value; }
    }
    string height;

    public string Height
    {
        get { return height; }
        set { height = value; }
    }
    string category;

    public string Category
    {
        get { return category; }
        set { category = value; }
    }
    string description;

    public string Description
    {
        get { return description; }
        set { description = value; }
    }
    string createDate;

    public string CreateDate
    {
        get { return createDate; }
        set { createDate = value; }
    }
    string pixelWidth;

    public string PixelWidth
    {
        get { return pixelWidth; }
        set { pixelWidth = value; }
    }
    string pixelHeight;

    public string PixelHeight
    {
        get { return pixelHeight; }
        set { pixelHeight = value; }
    }
    /// <summary>
    /// The file size is kept as text, not a number.
    /// </summary>
    string fileSize;

    public string FileSize
    {
        get { return fileSize; }
        set { fileSize = value; }
    }
    string updataTime;

    public string UpdataTime
    {
        get { return updataTime; }
        set { updataTime = value; }
    }
    /// <summary>
    /// Type is a free-form string with no fixed set of values checked here.
    /// </summary>
    string type;

    public string Type
    {
        get { return type; }
        set
        { type = value; }
    }
    string authorlTime;
    string state;

    public string State
    {
        get { return state; }
        set { state = value; }
    }


}
