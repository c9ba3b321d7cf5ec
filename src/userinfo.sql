create table userinfo
(
    minfo nvarchar(100) not null,
    regdate nvarchar(10),
    overdate nvarchar(10),
    userstyle int,
    freeno int,
    logintime int
);
