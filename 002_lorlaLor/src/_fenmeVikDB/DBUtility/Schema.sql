-- The template database: the tables and columns the program reads, created on first use.
-- TBLTEMPLATE keeps its column order: TemplateManager reads its rows by index.
CREATE TABLE IF NOT EXISTS TBLTEMPLATE (
    I_Template_ID INTEGER PRIMARY KEY AUTOINCREMENT,
    I_Template_Set_ID INTEGER NOT NULL DEFAULT 0,
    T_Create_Date DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    I_AnimateEffect INTEGER NOT NULL DEFAULT 0,
    I_Produce_Time INTEGER NOT NULL DEFAULT 0,
    I_Sequence INTEGER NOT NULL DEFAULT 0,
    I_Template_File_Name TEXT,
    Str_Remark TEXT,
    I_Template_Image TEXT,
    I_Used_Count INTEGER NOT NULL DEFAULT 0,
    I_Template_Width INTEGER NOT NULL DEFAULT 0,
    I_Template_Height INTEGER NOT NULL DEFAULT 0,
    I_PPngW INTEGER NOT NULL DEFAULT 0,
    I_PPngH INTEGER NOT NULL DEFAULT 0,
    I_Template_Count INTEGER NOT NULL DEFAULT 0,
    I_Side_Horizontal INTEGER NOT NULL DEFAULT 0,
    I_Sidy_Vertical INTEGER NOT NULL DEFAULT 0,
    I_Left_Flag INTEGER NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS TBLTEMPLATE_SET (
    I_Template_Set_ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Sz_Template_Set_Name TEXT,
    name TEXT,
    name_en TEXT,
    category TEXT,
    SubCategoryId TEXT,
    UserId TEXT,
    Ani TEXT,
    ReImage BLOB,
    file_path TEXT,
    file_size TEXT,
    thumb_filename TEXT,
    thumb_filepath TEXT,
    DownUrl TEXT,
    install INTEGER NOT NULL DEFAULT 1,
    update_date DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    SortTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    Path TEXT,
    BLM TEXT,
    XLM TEXT
);
-- A page of a set: the element it shows and the image it was made from.
CREATE TABLE IF NOT EXISTS TBLTEMPLATE_SET_DETAIL (
    I_Template_Set_ID INTEGER,
    I_Sequence INTEGER,
    ObjectName TEXT,
    ElementID TEXT,
    SourceImagePath TEXT,
    ExecuteKey TEXT,
    UserId TEXT
);
CREATE TABLE IF NOT EXISTS TBLELEMENT (
    ElementID TEXT,
    ObjectName TEXT,
    OwnerNativePath TEXT,
    ElementType TEXT,
    ElementStatus TEXT,
    ElementText TEXT,
    UserId TEXT
);
-- Special settings (name, value: CustomSource lists the packages offered, ';'-separated) and
-- specials with a content and a property (I_SPROPERTY 1: a category of the template menu).
CREATE TABLE IF NOT EXISTS TBLSPECIAL (
    name TEXT,
    value TEXT,
    SP_CONTENT TEXT,
    I_SPROPERTY INTEGER
);
CREATE TABLE IF NOT EXISTS TBLTEMPLATE_SET_CATEGORY (
    CategoryId TEXT,
    CategoryName TEXT
);
CREATE TABLE IF NOT EXISTS TBLSUBCATEGORY (
    SubCategoryId TEXT,
    CategoryId TEXT,
    SubCategoryName TEXT
);
-- The specials (by name) a template set, a template or an element belongs to.
CREATE TABLE IF NOT EXISTS TBLTEMPSET_SPECIAL (
    I_Template_Set_ID INTEGER,
    name TEXT
);
CREATE TABLE IF NOT EXISTS TBLTEMPLATE_SPECIAL (
    I_Template_ID INTEGER,
    name TEXT
);
CREATE TABLE IF NOT EXISTS TBLELEMENT_SPECIAL (
    ElementID TEXT,
    name TEXT
);
